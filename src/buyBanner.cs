/*
 * Covers the banner with the coins still needed when money is below 100; e.g. 40 coins shows "60
 * coins".
 */
using UnityEngine;
using UnityEngine.UI;

public class buyBanner : MonoBehaviour {
	public GameObject cover;
	public Text text;
	// Use this for initialization
	void OnEnable () {
		if (UserInformation.money < 100) {
			cover.SetActive (true);
			text.text = 100 - UserInformation.money + " coins";
		} else {
			cover.SetActive (false);
		}
	}
}
