/*
 * Alternates the attached Image between Image1 and Image2 from a coroutine started in Start. It
 * begins on Image1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlinkingImage : MonoBehaviour {

	public Sprite Image1;
	public Sprite Image2;

	bool isFirst = true;

	int time = 0;
	int times = 0;
	// Use this for initialization
	void Start () {
		GetComponent<Image>().sprite = Image1;
		isFirst = true;

		StartCoroutine(blink());
	}
	
	IEnumerator blink () {
		while(gameObject.activeSelf){
			time ++;

	
			// time reaches 16 after 16 frames from 0, so each sprite stays for 16 frames before
			// the swap resets it.
			if(time > 15){
		
					if(isFirst){
						GetComponent<Image>().sprite = Image2;
						time = 0;
						isFirst = false;
	

					}else{
					GetComponent<Image>().sprite = Image1;
						time = 0;
						isFirst = true;
					
					}
			}
			yield return null;
		}
	}
}
