/*
 * Each time the object is enabled, waits waitingTime frames counted at 60 fps, then bounces its
 * uniform scale. The bounce is a damped spring that starts at scale 1 with velocity 0.2 × power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBounce : MonoBehaviour
{
    public int waitingTime;

    float sc;
    float dsc;

    public float power = 1f;

    void Awake()
    {

    }

    void OnEnable()
    {
        StartCoroutine(StartAnimation());
    }

    public IEnumerator StartAnimation()
    {
        dsc = 0.2f * power;
        sc = 1f;
        for (float i = 0; i < waitingTime; i += Time.deltaTime * 60f)
        {
            yield return null;
        }
        while (gameObject.activeSelf)
        {
            if (dsc > 0.001f || Mathf.Abs(sc - 1f) > 0.001f)
            {
                GetComponent<RectTransform>().localScale = sc * Vector3.one;
            }
            // The pull back toward 1 grows with the square of the offset, then damping removes 5%
            // per frame. Scale stops being written once both velocity and offset are within 0.001.
            dsc -= (sc - 1f) * Mathf.Abs(sc - 1f);
            dsc *= 0.95f;
            sc += dsc * 0.4f;
            yield return null;
        }


    }
}
