/*
 * Drives one stage-select button whose object name is its 0-based stage index. On enable it greys
 * out stages not yet reached. On press it stores the chosen stage and loads the game scene through
 * the LogoManager object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class StageButton : MonoBehaviour
{
    public bool psb;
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
        StartCoroutine(onen());
    }

    private IEnumerator onen()
    {
        yield return null;
        // A stage is open when its index is at most bestStage+1: with bestStage 3, button 4 is
        // open and button 5 is greyed.
        if (UserInformation.bestStage[UserInformation.nowWorld] < (int.Parse(name) - 1))
        {
            transform.Find("Image").GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            transform.Find("shadow").gameObject.SetActive(false);
            }
        else
        {
            // Only buttons that pass the check on enable get psb, which ZSTButton also requires.
            psb = true;
        }
    }

    public void ZSTButton()
    {
        if (UserInformation.bestStage[UserInformation.nowWorld] >= (int.Parse(name) - 1) & psb)
        {
            logoManager LG = GameObject.Find("LogoManager").GetComponent<logoManager>();
            PPSerialization.Save("lastStage" + UserInformation.nowWorld, int.Parse(name));
            UserInformation.opened = true;
            PPSerialization.Save("opened", UserInformation.opened);
            LG.startLoading("game");
        }
    }
    public void ZSTButton2()
    {
        logoManager LG = GameObject.Find("LogoManager").GetComponent<logoManager>();
        Debug.Log(UserInformation.nowWorld);
		// Moves to the next world and starts its saved lastStage at 0 before loading the game.
		UserInformation.nowWorld++;
		Debug.Log(UserInformation.nowWorld);
		PPSerialization.Save("lastStage" + UserInformation.nowWorld, 0);
        UserInformation.opened = true;
        PPSerialization.Save("opened", UserInformation.opened);
        PPSerialization.Save("nowWorld", UserInformation.nowWorld);
        Debug.Log(UserInformation.nowWorld);
        LG.startLoading("game");
        Debug.Log(UserInformation.nowWorld);
    }
}
