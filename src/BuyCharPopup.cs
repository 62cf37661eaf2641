/*
 * Each time the popup is enabled, it shows the character name and price that buyChar last stored
 * in MainMenuVariables.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCharPopup : MonoBehaviour {

	public Text name;
	public Text amount;
	
	void OnEnable()
	{
		name.text = MainMenuVariables.BuyingChar;
		amount.text = MainMenuVariables.BuyingAmount.ToString();
	}
}
