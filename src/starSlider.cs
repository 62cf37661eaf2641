/*
 * Shows a draining time bar with three star markers for the current stage; SetPositions reads the
 * limits from StageMaker on enable, and ChangeSlider then runs each frame once the stage has
 * really started, covering one star per threshold passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class starSlider : MonoBehaviour {
    public float totalTime;
    public float timeLeft;
    public float star1Time;
    public float star2Time;
    public float star3Time;
    public int state;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject slider;
    public GameObject cover1;
    public GameObject cover2;
    public GameObject cover3;

    public StageMaker mySM;

    void OnEnable()
    {
        SetPositions();
    }

    void Update()
    {
        if(mySM.RealStart)
        ChangeSlider();
    }

    public void SetPositions()
    {
        totalTime = mySM.MaxinumGameTime;
        star3Time = mySM.TimeLimit3;
        star2Time = mySM.TimeLimit2;
        star1Time = totalTime;
        slider.GetComponent<Image>().fillAmount = 1;
        // A time maps to x = 20 - 40*t/total, so a limit of half the total lands at 0 and the full
        // total at -20.
        star1.transform.localPosition = new Vector2(star3Time / totalTime * (-40) + 20, 3.53167f);
        star2.transform.localPosition = new Vector2(star2Time / totalTime * (-40) + 20, 3.53167f);
        star3.transform.localPosition = new Vector2(star1Time / totalTime * (-40) + 20, 3.53167f);

        state = 3;

        timeLeft = totalTime;
        cover2.SetActive(false);
        cover1.SetActive(false);
        cover3.SetActive(false);
    }


    public void ChangeSlider()
    {
        timeLeft -= Time.deltaTime;
        slider.GetComponent<Image>().fillAmount = timeLeft / totalTime;
        // state counts the stars still held; because the branches are chained with else, at most
        // one cover is shown per frame, in order.
        if (state == 3 & totalTime - timeLeft > star3Time)
        {
            state--;
            cover1.SetActive(true);
        }

        else if (state == 2 & totalTime - timeLeft > star2Time)
        {
            state--;
            cover2.SetActive(true);
        }
        else if (state == 1 & totalTime - timeLeft > star1Time)
        {
            state--;
            cover3.SetActive(true);
        }

    }
}
