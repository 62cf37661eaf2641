/*
 * Declares empty Start and Update callbacks, so the component does nothing at runtime.
 */
using UnityEngine;

public class closeModePanel : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
