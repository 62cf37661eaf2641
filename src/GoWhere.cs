/*
 * Shows a left or right hint while the object's roll is past a limit. Each frame in "play", with
 * On set, it reads the local rotation's z and keeps last frame's value and change. It then records
 * the direction of travel. Past the limit it shows the hint for the side the tilt is heading to;
 * within the limit both hints are hidden. The two hint objects are found by name once, in Awake.
 */
using UnityEngine;

public class GoWhere : MonoBehaviour {
    public bool On;
    public float Degreelimit;
    public float Accellimit;
    float lastZ;
    float nowZ;
    float lastspeed;
    float nowspeed;

    GameObject goLeft;
    GameObject goRight;
    bool goleft;
    bool accel;
    float danger;

    void Awake()
    {
        goLeft = GameObject.Find("goLeft");
        goRight = GameObject.Find("goRight");
    }

    // Update is called once per frame
    void Update()
    {
        if (On)
            if (MainMenuVariables.MenuState == "play")
            {
                lastspeed = nowspeed;
                lastZ = nowZ;
                // Quaternion z is sin(angle/2), so the limit in degrees is turned into the same form.
                nowZ = GetComponent<Transform>().localRotation.z;
                nowspeed = nowZ - lastZ;
                danger = Mathf.Abs(nowZ);
                CheckAdvanced();
                Check();
                // Degreelimit 30 gives sin(15°) ≈ 0.259, which is the z of a 30° roll.
                if (danger > Mathf.Sin(Degreelimit * Mathf.Deg2Rad / 2))
                {
                    doit();
                }
                else
                {
                    goLeft.SetActive(false);
                    goRight.SetActive(false);
                }
            }
    }
    void Check()
    {
        // When the values are equal, the previous direction is kept.
        if (lastZ < nowZ)
        {
            goleft = false;
        }
        else if (lastZ > nowZ)
        {
            goleft = true;
        }

    }

    void doit()
    {
        // If the roll is past the limit but heading back toward level, neither branch matches, so
        // the hint already shown stays.
        if (goleft & goLeft.activeSelf == false & nowZ < 0)
        {
            goLeft.SetActive(true);
            goRight.SetActive(false);
        }
        else if (goleft == false & goRight.activeSelf == false & nowZ > 0)
        {
            goRight.SetActive(true);
            goLeft.SetActive(false);
        }
    }

    void CheckAdvanced()
    {
        if (Mathf.Abs(lastspeed) < Mathf.Abs(nowspeed))
        {
            accel = true;
        }
        else if (Mathf.Abs(lastspeed) > Mathf.Abs(nowspeed))
        {
            accel = false;
        }
    }

    void doitAdvanced()
    {

    }
}
