/*
 * Turns on the child object whose name matches UserInformation.language.
 */
using UnityEngine;

public class localizedText : MonoBehaviour {
	private GameObject ActiveText;
	void Start () {
		ActiveText = transform.Find(UserInformation.language).gameObject;
		ActiveText.SetActive (true);
	}
}
