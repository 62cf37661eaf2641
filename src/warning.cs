/*
 * Shows a countdown label above the object named "seesaw" that rides its tilt. Start picks the
 * font size, the height and, for sizes 4 and 5, a blink. Update places the label and rewrites the
 * text every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class warning : MonoBehaviour
{
    public float xPos;
    public float yPos;
    public string msg;
    public int size;
    Vector3 goal;
    Transform tr;
    GameObject seesaw;
    HingeJoint hj;
    TextMesh tm;
    float timeRemain = 3.1f;

    void Start()
    {
        tr = transform;
        tm = tr.GetChild(0).GetChild(0).gameObject.GetComponent<TextMesh>();
        seesaw = GameObject.Find("seesaw");

        // Overrides any yPos set in the inspector; sizes above 5 keep 6 and the prefab's font
        // size.
        yPos = 6;
        if (size < 4){
            tm.fontSize = 50;
            yPos = 4;
        }
        if (size == 4)
        {
            StartCoroutine(size_4());
            tm.fontSize = 80;
            yPos = 5;
        }
        if (size == 5)
        {
            StartCoroutine(size_5());
            tm.fontSize = 120;
            yPos = 6;
        }
    }

    // Update is called once per frame
    void Update()
    {
        float angle = seesaw.transform.rotation.eulerAngles.z;
        // Rotates the xPos offset by the seesaw's z angle: xPos 2 at 30° gives (1.73, 1 + yPos).
        tr.position = seesaw.transform.position + new Vector3(xPos * Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad) * xPos+yPos, 0);
        // Shows 4 at first (the ceiling of 3.1), then 3, 2 and 1, and afterwards 0 and negatives
        // until dest is called.
        tr.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = msg + '\n' + Mathf.CeilToInt(timeRemain);
        timeRemain -= Time.deltaTime;
       
    }
    IEnumerator size_4()
    {
        float delay = 0.5f;
        while (true)
        {
            // Each half-cycle is 0.85 of the one before, so the blink speeds up; after about 2.8 s
            // the colors swap every frame.
            delay *= 0.85f;
            tm.color = Color.yellow;
            yield return new WaitForSeconds(delay);
            delay *= 0.85f;
            tm.color = Color.white;
            yield return new WaitForSeconds(delay);
        }
    }
    IEnumerator size_5()
    {
        float delay = 0.5f;
        while (true)
        {
            delay *= 0.85f;
            tm.color = Color.yellow;
            yield return new WaitForSeconds(delay);
            delay *= 0.85f;
            tm.color = Color.red;
            yield return new WaitForSeconds(delay);
        }
    }
    public void dest()
    {
        Destroy(gameObject);
    }

}
