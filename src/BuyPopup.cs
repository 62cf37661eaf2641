/*
 * Each time the popup is enabled, it shows the world name and price that buyWorld last stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPopup : MonoBehaviour {

	public Text name;
	public Text amount;
	
	void OnEnable()
	{
		name.text = MainMenuVariables.BuyingWorld;
		amount.text = MainMenuVariables.BuyingAmount.ToString();
	}
}
