/*
 * Opens a panel by scale. StartAnimation grows y toward 1 at ySpeed, then grows x from xStart at
 * xSpeed, then pins both at 1 and keeps writing the scale every frame without end. It is public,
 * and nothing in this class starts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIOpenMotion : MonoBehaviour
{
    public int waitingTime;

    float x;
    float y;

    public float xStart;
    public float xSpeed;
    public float ySpeed;

    void Awake()
    {
        x = xStart;
        y = 0;
    }
    void OnEnable()
    {


    }

    public IEnumerator StartAnimation()
    {

        while (true)
        {
            if (y < 1)
            {
                // Targeting 1.1 lets y pass 1 in a finite number of steps. Growth steps yield
                // twice, so the scale changes only every other frame.
                y = Mathf.Lerp(y, 1.1f, ySpeed);
                yield return null;

            }
            else
            {
                if (x < 1)
                {
                    x = Mathf.Lerp(x, 1.1f, xSpeed);
                    y = 1;

                    yield return null;
                }
                else
                {
                    x = 1;
                    y = 1;
                }

            }
            GetComponent<RectTransform>().localScale = new Vector3(x, y, 1f);
            yield return null;
        }
    }
}
