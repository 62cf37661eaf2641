/*
 * Animates the logo, a loading indicator and a background panel, and loads a scene once those
 * animations finish. Start records rest positions and slides the indicator away; when MenuState
 * turns to play, the logo rises and hides. startLoading fades the panel in and brings the logo and
 * indicator back, while startScene waits for all three ready flags. lottoScene presets two of
 * those flags, so only the panel fade holds back "giant 1".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class logoManager : MonoBehaviour {
	public GameObject logo;
	public GameObject BGPanel;
	public GameObject loading;
	public Vector3 logoWhere;
	public Vector3 logoStartPosition;
	public Vector3 loadingWhere;
	bool GameStart;
	bool logoReady;
	bool loadingReady;
	bool panelReady;
	// Use this for initialization
	void Start () {
		// Read before loadingendMotion starts, because a coroutine's first step runs at once and
		// already moves the indicator.
		loadingWhere = loading.GetComponent<Transform> ().position;
		StartCoroutine (logoMotionstart());
		StartCoroutine (loadingendMotion());
	}
	
	// Update is called once per frame
	void Update () {
		// GameStart makes the rise start only once, on the first frame the state reads play.
		if (MainMenuVariables.MenuState == ("play") & !GameStart) {
			GameStart = true;
			StartCoroutine (logoMotion());
		}
	}
	public void startLoading(string whatSceneToLoad) {
		BGPanel.SetActive (true);
		StartCoroutine (logoMotion2());
		StartCoroutine (loadingstartMotion());
		StartCoroutine (WaitAndPush());
		StartCoroutine (startScene(whatSceneToLoad));

	}
	public void lottoScene() {
		BGPanel.SetActive (true);
		StartCoroutine (WaitAndPush());
		StartCoroutine (startScene("giant 1"));
		logoReady = true;
		loadingReady = true;
	}
	IEnumerator logoMotion () {
		float x = logo.GetComponent<Transform> ().position.x;
		float y = logo.GetComponent<Transform> ().position.y;
		float z = logo.GetComponent<Transform> ().position.z;
		logoWhere = new Vector3 (x, y, z);
		// One unit per frame for 100 frames, so the logo rises 100 units before it is hidden.
		for (int i = 0; i < 100; i++) {
			y = y + 1;
			logo.GetComponent<Transform> ().position = new Vector3 (x, y, z);
			yield return null;
		}
		logo.SetActive (false);
	}
	IEnumerator logoMotionstart () {
		float x = logo.GetComponent<Transform> ().position.x;
		float y = logo.GetComponent<Transform> ().position.y;
		float z = logo.GetComponent<Transform> ().position.z;
		logoWhere = new Vector3 (x, y, z);
		logoStartPosition = logoWhere;
		// With a bound of 0 the loop body does not run, so the coroutine only records the
		// positions.
		for (int i = 0; i < 0; i++) {
			y = y + 0.03f;
			logo.GetComponent<Transform> ().position = new Vector3 (x, y, z);
			yield return null;
		}
	}
	IEnumerator logoMotion2 () {
	logo.SetActive (true);
	logo.layer = LayerMask.NameToLayer ("Preview");
	logo.GetComponent<Transform>().position = logoStartPosition - new Vector3(0,0,8);	
		while (true) {
			// Aims 0.3 past the rest z so the 5% ease crosses it in a finite number of frames; it
			// then snaps to rest and sets logoReady.
			logo.GetComponent<Transform>().position = Vector3.Lerp(logo.GetComponent<Transform>().position, logoStartPosition + new Vector3(0,0,0.3f), 0.05f);
			if(logo.GetComponent<Transform>().position.z > logoStartPosition.z) {
				logo.GetComponent<Transform>().position = logoStartPosition;
				logoReady = true;
			}
			yield return null;
		}
	}
	IEnumerator WaitAndPush() {
		float r = BGPanel.GetComponent<Image> ().color.r;
		float g = BGPanel.GetComponent<Image> ().color.g;
		float b = BGPanel.GetComponent<Image> ().color.b;
		// i grows by 60 per second, so the fade lasts about half a second; at 60 fps alpha first
		// passes 1 at i = 28 (28/30 + 0.1 ≈ 1.03).
		for (float i = 0; i < 30; i += Time.deltaTime * 60) {

			float a = i / 30f + 0.1f;
			BGPanel.GetComponent<Image>().color = new Color(r, g, b, a); 
			if (a > 1) {
				a = 1;
				BGPanel.GetComponent<Image>().color = new Color(r, g, b, a);
				panelReady = true;
			}
			yield return null;
		}
	}
	IEnumerator startScene(string scene) {
		while (true) {
			if (logoReady & loadingReady & panelReady) {
				Application.LoadLevel (scene);
				yield return null;
			}
			yield return null;
		}
	}
	IEnumerator loadingstartMotion() {
		loading.SetActive (true);
			loading.GetComponent<Transform> ().position = loadingWhere - new Vector3 (5, 0, 0);
		while (true) {
			// Same overshoot as the logo: easing toward 0.2 past rest lets x pass it and snap
			// back.
			loading.GetComponent<Transform> ().position = Vector3.Lerp (loading.GetComponent<Transform> ().position, loadingWhere + new Vector3 (0.2f, 0, 0), 0.05f);
			if (loading.GetComponent<Transform> ().position.x > loadingWhere.x) {
				loading.GetComponent<Transform> ().position = loadingWhere;
				loadingReady = true;
			}
			yield return null;
		}
	}
	IEnumerator loadingendMotion() {
		// Stops at an absolute world x of 4.9, not one relative to loadingWhere.
		while (loading.GetComponent<Transform> ().position.x < 4.9) {
			loading.GetComponent<Transform> ().position = Vector3.Lerp (loading.GetComponent<Transform> ().position, loadingWhere + new Vector3 (5, 0, 0), 0.08f);
			yield return null;
		}
		loading.SetActive (false);
	}
}
