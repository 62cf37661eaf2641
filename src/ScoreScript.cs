/*
 * Shows "+score" popups from a pool of five objects, each with an Animator and a TextMesh on a
 * child named inner. Stack is static and counts the popups shown in the last 0.83 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreScript : MonoBehaviour {
	public GameObject[] SE = new GameObject[5];	
	public static int Stack;
	TextMesh[] tm = new TextMesh[5];
	Animator[] anim = new Animator[5];
	// Use this for initialization
	void Start () {
		for (int i = 0; i < 5; i++) {
			tm[i] = SE[i].transform.Find("inner").GetComponent<TextMesh>();
			anim[i] = SE[i].GetComponent<Animator>();	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator RemoveStack() {
		yield return new WaitForSeconds(0.8333333f);
		Stack--;
	}
	public void TextChange(int idx, int sc, Vector3 vec) {
		// Each popup still counted pushes this one 0.4 lower; with Stack at 2 it sits 0.8 below
		// vec.
		SE[idx].transform.localPosition = vec + new Vector3 (0, -Stack * 0.4f, 0);
		Stack++;
		anim[idx].SetTrigger("action");
		tm[idx].text = "+ " + sc.ToString();
		// A score of exactly 3 matches no branch and keeps the size from that slot's last use; a
		// score of 20 ends at 0.012.
		if (sc < 3) {
			tm[idx].characterSize = 0.006f;
		}
		if (sc > 3) {
			tm[idx].characterSize = 0.008f;
		}
		if (sc > 8) {
			tm[idx].characterSize = 0.01f;
		}
		if (sc > 15) {
			tm[idx].characterSize = 0.012f;
		}
		StartCoroutine (RemoveStack ());
	}
}
