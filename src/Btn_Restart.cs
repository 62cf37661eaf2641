/*
 * On pointer release, resets Time.timeScale to 1, undoing the freeze set by Btn_Pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_Restart : MonoBehaviour, IPointerUpHandler {
	public void OnPointerUp(PointerEventData eventdata){
		
		Time.timeScale = 1f;

	}
}
