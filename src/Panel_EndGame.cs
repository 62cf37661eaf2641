/*
 * Refreshes stage and world-button displays whenever this panel is enabled, drawing through
 * infoManager and taking the finished stage from StageMaker's lastStage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Panel_EndGame : MonoBehaviour
{
    public infoManager myIM;
    public StageMaker mySM;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        StartCoroutine(showInfo());
    }

    private IEnumerator showInfo()
    {
        yield return null;
        // nowWorld 100 gets no stage refresh, because infoManager only has panels for worlds 0–2.
        if (UserInformation.nowWorld!=100)
        {
            // Redraws medals for stage lastStage-1 and brightens the button for lastStage.
            myIM.SetStageInfo(UserInformation.nowWorld, mySM.lastStage[UserInformation.nowWorld] - 1);
            myIM.worldBtnInfo(0);
            myIM.worldBtnInfo(1);
            myIM.worldBtnInfo(2);
        }
    }
}
