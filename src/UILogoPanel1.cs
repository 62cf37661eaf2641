/*
 * Fades the attached Image out while keeping its original RGB. After a half-second hold, alpha
 * falls linearly from 1 toward 0 over another half second, then the object is deactivated.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UILogoPanel1 : MonoBehaviour
{
    public GameObject logo;
    void Awake()
    {
        logo = GameObject.Find("logo_2");
    }

    void Start()
    {
        StartCoroutine(WaitAndPull());
    }

    IEnumerator WaitAndPull()
    {
        float r = GetComponent<Image>().color.r;
        float g = GetComponent<Image>().color.g;
        float b = GetComponent<Image>().color.b;

        for (float i = 0; i < 30; i += Time.deltaTime * 60f)
        {
            yield return null;
        }
        for (float i = 0; i < 30; i += Time.deltaTime * 60f)
        {
            // i counts 60ths of a second, so i = 15 gives alpha 0.5.
            float alpha = 1f - i / 30f;
            GetComponent<Image>().color = new Color(r, g, b, alpha);


            yield return null;
        }



        gameObject.SetActive(false);

    }
}
