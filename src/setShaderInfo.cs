using UnityEngine;

/// <summary>
/// Empty; it does nothing at runtime.
/// </summary>
public class setShaderInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
