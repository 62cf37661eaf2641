/*
 * Grows a UI element's height from zero to its authored size each time it is enabled, after a
 * frame delay, or hides it when the banner manager's state is not positive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bannerLineMotion : MonoBehaviour {
    
    float height;
    float width;

    public BannerManager myBM;


    void Awake()
    {
        // The authored size is cached before OnEnable collapses the height, so the target size
        // holds across repeated enables.
        height = GetComponent<RectTransform>().sizeDelta.y;
        width = GetComponent<RectTransform>().sizeDelta.x;
    }

    void OnEnable()
    {
        tempHeight= 0;
        GetComponent<RectTransform>().sizeDelta = new Vector2(width , tempHeight);
        if (myBM.BannerState > 0)
            StartCoroutine(motion());
       

        else
            gameObject.SetActive(false);
    }

    float tempHeight;
    public int waitingTime=0;
    IEnumerator motion ()
    {
        for (int i = 0; i < waitingTime; i++)
            yield return null;
        while (true)
        {
            // Each frame closes a tenth of the remaining gap, e.g. a height of 100 goes 0, 10, 19,
            // 27.1.
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, new Vector2(width, height), 0.1f);
            if(GetComponent<RectTransform>().sizeDelta.y>height*0.99f)
            {
            }
            yield return null;
        }
    }
}
