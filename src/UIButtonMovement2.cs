/*
 * Press animation run from Update. While the pointer is held, btn and its shadow shrink toward 90%
 * of btn's starting scale and the shadow eases to its starting position, for at most 30 frames.
 * Release or pointer exit restores both once, and the 30-frame count is refilled on the following
 * idle frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonMovement2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler {

	public bool stageButton;

	public GameObject shadow;
	public GameObject btn;

	float shrinkScale;
	bool pressed;
	float time;
	float initScale;

	Vector3 initScaleVec;

	bool returned;

	public Vector2 initPos;

	// Use this for initialization
	void Start () {


		// With stageButton set, the inspector references are replaced by the children named
		// "shadow" and "Image".
		if(stageButton == true){
			shadow = transform.Find("shadow").gameObject;
			btn = transform.Find("Image").gameObject;

		}

		shrinkScale = 0.9f;

		time = 30;

		initScaleVec = btn.transform.localScale;

		initPos = shadow.transform.localPosition;

		returned = false;
	}
	
	public void OnPointerDown(PointerEventData eventdata){

		pressed = true;
		returned = false;

	}

	public void OnPointerExit(PointerEventData eventdata){
		pressed = false;

	}

	void Update () {
		if(pressed){
			Motion();
			time -= 1;
		}else{
			if(returned == false){
				GetBack();
				returned = true;
			}else{
				time = 30;
			}
		}
	}
	
	public void OnPointerUp(PointerEventData eventdata){
		pressed = false;
	}

	public void Motion(){
		if(time > 0){
			// Each frame halves the gap to the target: 1 → 0.95 → 0.925.
			shadow.transform.localScale = Vector3.Lerp(btn.transform.localScale, initScaleVec * shrinkScale, 0.5f);
			btn.transform.localScale = shadow.transform.localScale;
			shadow.transform.localPosition = Vector3.Lerp(shadow.transform.localPosition, initPos, 0.5f);
		}
	}

	public void GetBack(){
		btn.transform.localScale = initScaleVec;
		shadow.transform.localPosition = initPos;
		shadow.transform.localScale = initScaleVec;
	}


}
