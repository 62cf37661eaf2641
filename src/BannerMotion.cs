/*
 * Each time it is enabled, slides a UI element in from x = -600 to the target x after waitingTime
 * frames. It keeps the y read in Awake.
 */
using UnityEngine;
using System.Collections;

public class BannerMotion : MonoBehaviour {
	public float x;
	private float y;
	private float tempx;
	public int waitingTime;
	public bool Disactivated;
	// Use this for initialization
	void Awake () {
		y = this.GetComponent<RectTransform>().anchoredPosition.y;
	}
	void OnEnable () {
		tempx = -600;
		GetComponent<RectTransform>().anchoredPosition = new Vector2(tempx, y);
		StartCoroutine (motion ());
	}

	private IEnumerator motion() {
		for (int i = 0; i < waitingTime; i++) {
			yield return null;
		}
		while (true) {
			// Moves 10% of the remaining gap each frame, so it nears x without landing on it
			// exactly.
			GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (GetComponent<RectTransform> ().anchoredPosition, new Vector2 (x, y), 0.1f);
			if (GetComponent<RectTransform> ().anchoredPosition.x > 0.999f * x) {
			}
			yield return null;
		}
	}
}
