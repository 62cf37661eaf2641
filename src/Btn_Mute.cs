/*
 * Keeps the sibling UIButtonMovement toggle in step with the saved mute flag. On pointer release
 * it flips UserInformation.mute and saves it under "mute".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_Mute : MonoBehaviour, IPointerUpHandler {

	public Sprite spriteYes;
	public Sprite spriteNo;

	
	void Start () {

		// Set in Start, after UIButtonMovement.Awake has already reset didclick to false.
		if(UserInformation.mute == true){
			GetComponent<UIButtonMovement>().didclick = true;
		}else{
			GetComponent<UIButtonMovement>().didclick = false;
		}
	}

	public void OnPointerUp(PointerEventData eventdata){
		

		if(UserInformation.mute == true){
			UserInformation.mute = false;
			PPSerialization.Save("mute", UserInformation.mute);
		}else{
			UserInformation.mute = true;

			PPSerialization.Save("mute", UserInformation.mute);
		}

	
	

	}
}
