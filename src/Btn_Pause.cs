/*
 * On pointer release, slows time almost to zero, which freezes gameplay that runs on scaled time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Btn_Pause : MonoBehaviour, IPointerUpHandler {
	public void OnPointerUp(PointerEventData eventdata){
		
		Time.timeScale = 0.00000001f;
		
	}
}
