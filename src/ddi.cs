/*
 * Gives the object a decaying squash-and-stretch: each frame d grows by 0.5, and y and z scale by
 * 1∓0.2·e^(-0.1d)(sin d + cos d).
 */
using UnityEngine;
using System.Collections;

public class ddi : MonoBehaviour {
	float d;
	// Use this for initialization
	void Start () {
		StartCoroutine(ddiyong());

	}
	
	// Update is called once per frame
	void Update () {
	}
	public void dddi(){
		// On the next frame d is 0.5 and h ≈ 0.26, so y scales by 0.74 and z by 1.26.
		d = 0;
	}
	IEnumerator ddiyong(){
		float scaleOrigin = transform.localScale.x;
		while (true) {
			yield return null;
			d = d + 0.5f;
			float e = Mathf.Exp (-0.1f * (d));
			float h = e * Mathf.Sin (d) + e * Mathf.Cos (d);
			h *= (0.2f);
			transform.localScale = new Vector3 (1, (1 - h), (1 + h)) * scaleOrigin;
		}
	}
}
