/*
 * Applies the inspector's targetFrameRate to the application once at start.
 */
using UnityEngine;

public class FrameRate : MonoBehaviour {
	public int targetFrameRate;

	
	void Start() {
		Application.targetFrameRate = targetFrameRate;
	}
}
