using UnityEngine;

/// <summary>
/// Empty Unity component.
/// </summary>
public class contentManager : MonoBehaviour {
    void Start()
    {
    }
    // Update is called once per frame
    void Update () {
	
	}
}
