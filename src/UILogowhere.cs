/*
 * On Start, for about half a second at 60 fps, moves the object 10% of the way toward y = 1.3 ×
 * its own height each frame. It stays active wherever it stops.
 */
using System.Collections;
using UnityEngine;

public class UILogowhere : MonoBehaviour
{
    bool did = false;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitAndPull());
    }

    IEnumerator WaitAndPull()
    {


        float height = GetComponent<RectTransform>().rect.height;

        for (float i = 0; i < 30; i += Time.deltaTime * 60f)
        {
            GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(0, height * 1.3f), 0.1f);


            yield return null;
        }



    }

}
