/*
 * Public coroutine that nothing in this class starts. For about half a second at 60 fps it moves
 * the panel 10% of the way toward y = 1.3 × its height each frame, then deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILogoPanel : MonoBehaviour
{
    public IEnumerator WaitAndPull()
    {

       
        float height = GetComponent<RectTransform>().rect.height;

        for (float i = 0; i < 30; i += Time.deltaTime * 60f)
        {
            GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(0, height * 1.3f), 0.1f);


            yield return null;
        }



        gameObject.SetActive(false);

    }
}
