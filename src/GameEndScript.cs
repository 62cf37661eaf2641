/*
 * On enable, shows the banner panel when MainMenuVariables.MenuState is "end".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndScript : MonoBehaviour {
	public GameObject BannerPanel;
	// Use this for initialization
	void OnEnable () {
		if (MainMenuVariables.MenuState == "end") {
			BannerPanel.SetActive (true);
		}
	}
}
