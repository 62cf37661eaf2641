using UnityEngine;

/// <summary>
/// Throws in Start if there is no child named "findThis".
/// </summary>
public class test : MonoBehaviour {
	public GameObject testd;
	// Use this for initialization
	void Start () {
		testd = transform.Find ("findThis").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
