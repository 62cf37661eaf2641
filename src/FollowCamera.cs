using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Camera MainCamera;
	// Use this for initialization
	void Start () {
		GetComponent<Transform>().position = MainCamera.GetComponent<Transform>().position;
		GetComponent<Transform>().rotation = MainCamera.GetComponent<Transform>().rotation;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
