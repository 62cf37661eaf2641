/*
 * On each enable, covers this banner and labels it "AD Watched" if an ad was already watched;
 * otherwise it uncovers the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftBanner : MonoBehaviour {
	public GameObject cover;
	public Text text;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable () {
		if (MainMenuVariables.AdWatched) {
			cover.SetActive (true);
			text.text = "AD Watched";
		} else {
			cover.SetActive (false);
		}
	}
}
