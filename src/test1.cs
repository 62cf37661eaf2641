/*
 * Component whose only method, a private one, writes a fixed string to the console.
 */
using UnityEngine;

public class test1 : MonoBehaviour {
	void debugLog () {
		Debug.Log ("asdfadsga");
	}
}
