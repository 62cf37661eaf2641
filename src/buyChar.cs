/*
 * When the pointer is released, it records the parent object's name and this price in
 * MainMenuVariables, which BuyCharPopup then displays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class buyChar : MonoBehaviour,IPointerUpHandler{

	public int amount;
	
	public void OnPointerUp (PointerEventData eventdata)
	{

		MainMenuVariables.BuyingChar = transform.parent.gameObject.name;
		MainMenuVariables.BuyingAmount = amount;

	}
}
