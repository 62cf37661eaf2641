using UnityEngine;
using UnityEngine.UI;

public class BGText : MonoBehaviour {
	public Text targetText;
	private Text thisText;
	private string record;
	// Use this for initialization
	void Awake () {
		thisText = GetComponent<Text> ();
		thisText.fontSize = targetText.fontSize;
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the text only when it changes, to avoid reassigning it every frame.
		if (record != targetText.text) {
			record = targetText.text;
			thisText.text = record;
		}
	}
}
