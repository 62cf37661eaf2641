/*
 * Waits five frames after Start, then sets the Animator bool "timer" to true. An Animator must be
 * on this object.
 */
using System.Collections;
using UnityEngine;

public class UIAlphaForText : MonoBehaviour {

    int timer = 0;

    void Start()
    {
        StartCoroutine(WaitAndPull());
    }

    IEnumerator WaitAndPull()
    {
        for(int i = 0; i<5; i++)
        {
            yield return null;
        }

        GetComponent<Animator>().SetBool("timer", true);

    }
}
