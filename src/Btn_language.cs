/*
 * Saves the chosen language under the key "language", then loads the scene "giant".
 */
using UnityEngine;

public class Btn_language : UIButtonMovement {
	public string language;
	public ButtonManager myBM;
	public override void WhatToDo(){
		UserInformation.language = language;
		PPSerialization.Save ("language", UserInformation.language);
		Debug.Log ("asdf");
		myBM.LoadScene ("giant");
	}
}
