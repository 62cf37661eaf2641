/*
 * Base class for pressable banners. A press nudges btn by (15, -15) from its rest position, and a
 * release puts it back. The first release while the BannerMotion on the same object is not
 * Disactivated marks it, hides all banners through BannerManager, then runs the subclass's
 * WhatToDo.
 */
using UnityEngine;
using UnityEngine.UI;
using LPWAsset;
using UnityEngine.EventSystems;

public class UIBannerMovement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public GameObject btn;
	public Image image1;
	public Image DIA;
	public Vector2 Where;
	public BannerManager myBM;
	public ButtonManager myBtnM;
	// Use this for initialization
	void Awake () {
		Where = btn.GetComponent<RectTransform> ().anchoredPosition;
	}
	void OnEnable () { // 비활성화 된 배너는 시각적으로 구분해주기 위해
		// Dims a banner that was already pressed to 30% gray when it is shown again.
		if (GetComponent<BannerMotion> ().Disactivated) {
			image1.color = new Color (0.3f, 0.3f, 0.3f);
			DIA.color = new Color (0.3f, 0.3f, 0.3f);
		}
	}
	public  void OnPointerDown(PointerEventData eventdata) {
		btn.GetComponent<RectTransform> ().anchoredPosition = Where + new Vector2 (15, -15);
	}
	
	public  void OnPointerUp(PointerEventData eventdata) {
		btn.GetComponent<RectTransform> ().anchoredPosition = Where;
		if (!GetComponent<BannerMotion> ().Disactivated) {
			GetComponent<BannerMotion> ().Disactivated = true;
			myBM.DisableBanners ();
			WhatToDo ();
		}
	}


	public virtual void WhatToDo () {

	}
}
