/*
 * On pointer release, waits two frames, then applies thisButton's action to the GameObject field:
 * activate, deactivate or toggle its active state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class UIButtonScript : MonoBehaviour , IPointerUpHandler {
    /// <summary>
    /// Target of every action. Inside this class the name GameObject refers to this field, not the
    /// type.
    /// </summary>
    public GameObject GameObject;
    public ButtonUse thisButton;

	public void OnPointerUp(PointerEventData eventdata){
		StartCoroutine(wait());

	}

	IEnumerator wait(){
		for(int i = 0; i<2; i++){
		yield return null;
		}
		startFunction();
	}

	public enum ButtonUse{
	    AAA,
        ActivateObject,
        DeactivateObject,
        TickTockObject,
        PlayFunction

	}

	/// <summary>
	/// AAA and PlayFunction have no case, so they do nothing.
	/// </summary>
	public void startFunction(){
		switch (thisButton){
            case ButtonUse.ActivateObject:
                GameObject.SetActive(true);
                break;
            case ButtonUse.DeactivateObject:
                GameObject.SetActive(false);
                break;
            case ButtonUse.TickTockObject:
                if (GameObject.activeSelf)
                {
                    GameObject.SetActive(false);

                }
                else
                {
                    GameObject.SetActive(true);
                }
                break;
		}
	}
    
}
