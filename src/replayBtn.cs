using UnityEngine;
using System.Collections;

public class replayBtn : MonoBehaviour {
	public Vector2 moveDirection;
	Vector2 startPosition;
	void Awake () {
		startPosition = GetComponent<RectTransform>().anchoredPosition;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable () {
		GetComponent<RectTransform>().anchoredPosition = startPosition;
		StartCoroutine (replayBtnMotion ());
	}
	IEnumerator replayBtnMotion() {
		// Waits 80 frames, then moves by moveDirection each frame for 25 frames; a total of
		// 25×moveDirection from where it started, on each enable.
		for (int i = 0; i < 80; i++) {
			yield return null;
		}
		for (int i = 0; i < 25; i++) {
			GetComponent<RectTransform>().anchoredPosition += moveDirection;
			yield return null;
		}
	}
}
