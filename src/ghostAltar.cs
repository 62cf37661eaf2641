/*
 * Every 3 seconds, sends this object to its start spot or to a point one unit to either side on
 * local x. Update eases it 10% of the remaining gap each frame.
 */
using UnityEngine;
using System.Collections;

public class ghostAltar : MonoBehaviour {
	private int where = 0;
	Vector3 goal;
	Vector3 firstPos;
	// Use this for initialization
	void Start () {
		firstPos = transform.localPosition;
		goal = firstPos;
		StartCoroutine(rnd());
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, goal, 0.1f);
	}
	void PosByWhere(int k) {
		if (k == 0) {
			goal = firstPos;
		}
		if (k == 1) {
			goal = firstPos - new Vector3(1, 0,0);
		}
		if (k == 2) {
			goal = firstPos + new Vector3(1, 0,0);
		}
	}
	IEnumerator rnd () {
		while (true) {
			yield return new WaitForSeconds (3f);
			// Integer Random.Range leaves out 3, so each of the three goals is equally likely.
			PosByWhere(Random.Range (0, 3));
		}
	}
}
