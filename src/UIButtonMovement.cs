/*
 * Pressed-in effect for a button whose child is named "btn": press moves it to (0, 0) and release
 * lifts it back. With onNoff set it acts as a toggle, and didclick holds the state. That state
 * picks the resting height (Where + 2 when on, Where + 5.82 when off) and the inner sprite.
 * Without onNoff, release restores the start height and calls the virtual WhatToDo for subclasses
 * to override.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonMovement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public GameObject btn;
	public bool onNoff;
	public bool didclick;
	public GameObject inner;
	public Sprite onSprite;
	public Sprite offSprite;
	public Vector2 Where;
    // Use this for initialization
    void Awake () {
		didclick = false;

		btn = transform.Find ("btn").gameObject;

		// Where sits 5.82 below the start position, so Where + (0, 5.82) is the original spot.
		Where = btn.GetComponent<RectTransform>().anchoredPosition - new Vector2(0, 5.82f);

	}
	
	void Start(){

		if(onNoff == true){
			if(didclick == true){
				btn.GetComponent<RectTransform>().anchoredPosition = Where + new Vector2(0, 2f);
				inner.GetComponent<UnityEngine.UI.Image>().sprite = onSprite;
			}else{
				btn.GetComponent<RectTransform>().anchoredPosition = Where + new Vector2(0,5.82f);
				inner.GetComponent<UnityEngine.UI.Image>().sprite = offSprite;
			}
		} 



	}

	
	public void OnPointerDown(PointerEventData eventdata){
		
		// Press uses an absolute (0, 0), not an offset from Where.
		btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0f);


		
	}
	
	public void OnPointerUp(PointerEventData eventdata){
        
		if(onNoff == true){
	
			if(didclick == true){
				btn.GetComponent<RectTransform>().anchoredPosition = Where + new Vector2(0,5.82f);
				didclick = false;
				inner.GetComponent<UnityEngine.UI.Image>().sprite = offSprite;
				
			}else{
				btn.GetComponent<RectTransform>().anchoredPosition = Where + new Vector2(0,2f);
				didclick = true;
				inner.GetComponent<UnityEngine.UI.Image>().sprite = onSprite;
			}
		}else{
			btn.GetComponent<RectTransform>().anchoredPosition = Where + new Vector2(0,5.82f);
			WhatToDo();
		}

	}

	public virtual void WhatToDo(){

	}


}
