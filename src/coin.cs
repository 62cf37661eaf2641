using UnityEngine;

public class coin : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Only objects on the "character" layer collect the coin; every collision is still logged.
	/// </summary>
	void OnCollisionEnter(Collision coll) {
		Debug.Log (coll.gameObject.name);
		if (coll.gameObject.layer == LayerMask.NameToLayer("character")) {
			this.gameObject.SetActive (false);
		}
	}
}
