/*
 * Sets up the main menu panels when the scene starts, and through ShowWorld reveals the chosen
 * world along with the story or arcade panel. Start has two paths keyed on UserInformation.opened.
 * When a stage was just launched from the menu, it goes straight to the game panel and clears the
 * flag; otherwise it lays out the main menu. Both paths lock worlds beyond worldProgress and draw
 * progress bars, but the first reads each world's lastStage save and the second reads the saved
 * bestStage array. Panels sit at 720-unit horizontal offsets to slide in and out of view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class menuManager : MonoBehaviour {
    public string mode;
    public GameObject storyPanel;
    public GameObject ArcadePanel;
    public GameObject mainPanel;
    public GameObject gamePanel;
    public Camera MainCam;
    public Camera PreviewCam;
    public GameObject world1;
    public GameObject world2;
    public GameObject world3;
    public int world;
    public GameObject UI;
    public Text bestScoreText;
    public GameObject scoreLock;

    public void ShowWorld()
	{
        UI.SetActive(false);
        // Only worlds 0–2 have a model to show, so nowWorld 100 shows none.
        if (UserInformation.nowWorld == 0)
        {
            world1.SetActive(true); 
        } else if (UserInformation.nowWorld == 1)
        {
            world2.SetActive(true);
        } else if (UserInformation.nowWorld == 2)
        {
            world3.SetActive(true);
        }

        ArcadePanel.SetActive(true);
        mainPanel.SetActive(true);
        storyPanel.SetActive(true);
        mainPanel.transform.localPosition = new Vector3(-720, 0, 0);
        ArcadePanel.transform.localPosition = new Vector3(-720, 0, 0);
        storyPanel.transform.localPosition = new Vector3(-720, 0, 0);
        // With nowWorld 100 the arcade panel stays at -720 and the story panel is centred and
        // hidden; any other value hides arcade and leaves story at -720.
        if (UserInformation.nowWorld != 100) ArcadePanel.SetActive(false);
        else {
            storyPanel.transform.localPosition = new Vector3(0, 0, 0);
            storyPanel.SetActive(false);
        }

    }
    /// <summary>
    /// Activates the main panel for a single frame, then hides it.
    /// </summary>
    private IEnumerator mainmenu() {
        mainPanel.SetActive(true); 
        yield return null;
        mainPanel.SetActive(false);
    }


    void Start() {
        if (UserInformation.opened) {
            storyPanel.SetActive(true);
            // worldProgress is reloaded from the save on this path, while the other path uses
            // whatever UserInformation already holds.
            UserInformation.worldProgress = (int)PPSerialization.Load("worldProgress");
            if (UserInformation.scoreModeOpened) {
                scoreLock.SetActive(false);
            } else {
                scoreLock.SetActive(true);
            }
            for (int i=0; i<3; i++) {
                if (UserInformation.worldProgress < i) {
                    storyPanel.transform.Find("world" + (i + 1)).Find("lock").gameObject.SetActive(true);
                } else {
                    // A world with no saved lastStage key keeps its default bar and text.
                    if (PlayerPrefs.HasKey("lastStage" + i)) {
                        int lastStage = (int)PPSerialization.Load("lastStage" + i);
                        storyPanel.transform.Find("world" + (i + 1)).Find("btn/btn").Find("Slider").Find("Image (1)").GetComponent<Image>().fillAmount = lastStage * 0.01f;
                        storyPanel.transform.Find("world" + (i + 1)).Find("btn/btn").Find("Text_level").GetComponent<Text>().text = "진도:   "+(lastStage+1).ToString()+"/100";
                    }
                }
                    
                    }
            bestScoreText.text = "최고점수:   " + UserInformation.bestscore.ToString();
            StartCoroutine(mainmenu());
            storyPanel.SetActive(false);
            gamePanel.SetActive(true);
            // Clearing and saving opened makes the next menu load take the main-menu path;
            // StageButton sets it back to true before loading a game.
            UserInformation.opened = false;
            PPSerialization.Save("opened", UserInformation.opened);
        } else {
            storyPanel.SetActive(true);
            if (UserInformation.scoreModeOpened) {
                scoreLock.SetActive(false);
            } else {
                scoreLock.SetActive(true);
            }
            for (int i=0; i<3; i++) {
                if (UserInformation.worldProgress<i) {
                    storyPanel.transform.Find("world" + (i + 1)).Find("lock").gameObject.SetActive(true);
                } else {
                    if (PlayerPrefs.HasKey("lastStage"+i)) {
                        // The lastStage key is checked but bestStage is read, so both must be
                        // saved for the bar to update.
                        int[] bestStage = (int[])PPSerialization.Load("bestStage");
                        storyPanel.transform.Find("world"+(i+1)).Find("btn/btn").Find("Slider").Find("Image (1)").GetComponent<Image>().fillAmount = bestStage[i] * 0.01f;
                        storyPanel.transform.Find("world" + (i + 1)).Find("btn/btn").Find("Text_level").GetComponent<Text>().text = "진도:   " + (bestStage[i] + 1).ToString() + "/100";
                    }
                }

            }
            bestScoreText.text = "최고점수:   " + UserInformation.bestscore.ToString();
            ArcadePanel.SetActive(true);
            mainPanel.SetActive(true);
            gamePanel.SetActive(false);
            mainPanel.transform.localPosition = new Vector3(0, 0, 0);
            ArcadePanel.transform.localPosition = new Vector3(720, 0, 0);
            storyPanel.transform.localPosition = new Vector3(720, 0, 0);
            world1.transform.localPosition = new Vector3(0, 0, 0);
            world2.transform.localPosition = new Vector3(0, 0, 0);
            world3.transform.localPosition = new Vector3(0, 0, 0);
			// The cameras shift 11 units left on every entry through this path, relative to
			// wherever they already are.
			MainCam.transform.localPosition -= new Vector3(11, 0, 0);
			PreviewCam.transform.localPosition -= new Vector3(11, 0, 0);
        }
    }


}
