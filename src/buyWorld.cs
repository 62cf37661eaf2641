/*
 * When the pointer is released, it records the parent object's name as the world being bought,
 * together with its price, for BuyPopup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class buyWorld : MonoBehaviour,IPointerUpHandler{


	public int amount;
	public void OnPointerUp (PointerEventData eventdata)
	{
		MainMenuVariables.BuyingWorld = transform.parent.gameObject.name;
		MainMenuVariables.BuyingAmount = amount;

	}
}
