/*
 * Collects the public handlers that menu buttons call: mute, panel toggling, menu state, scene
 * loading, purchases, ad rewards and quitting. Each handler that changes a UserInformation value
 * saves it right away through PPSerialization.Save, under a key named after the field. Purchases
 * then reload scene "giant" through LoadScene. LoadScene records that the game has been opened and
 * then hands off to logoManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{

    public GameObject polaroid;
    public GameObject closePicBtn;
    public GameObject stagetext;

    public GameObject storyMode;
    public GameObject scoreMode;
    public logoManager myLM;
    public GM myGm;
    public GameObject UI;
    public GameObject mutebtn;
    public GameObject muteSprite;
    public Sprite mute;
    public Sprite muted;
    public GameObject GetQuestButton;





    /// <summary>
    /// Applies the saved mute state: a greyed button, the muted sprite and zero listener volume.
    /// Mute() must keep the flag, colour, sprite and volume in step.
    /// </summary>
    void Start()
    {
        if (UserInformation.mute == true)
        {
            mutebtn.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            muteSprite.GetComponent<Image>().sprite = muted;
            AudioListener.volume = 0.0f;
        }
        else
        {
            mutebtn.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            AudioListener.volume = 1.0f;
        }
    }

    /// <summary>
    /// Flips the flag and applies the matching colour (0.7 grey when muted, white otherwise),
    /// sprite and listener volume. It then saves once, whichever branch ran.
    /// </summary>
    public void Mute()
    {

        if (UserInformation.mute == true)
        {
            UserInformation.mute = false;
            mutebtn.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            muteSprite.GetComponent<Image>().sprite = mute;
            AudioListener.volume = 1.0f;
        }
        else
        {
            UserInformation.mute = true;
            mutebtn.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            muteSprite.GetComponent<Image>().sprite = muted;
            AudioListener.volume = 0.0f;
        }
        PPSerialization.Save("mute", UserInformation.mute);
    }

    public void ChangeMenuStateToClear()
    {
        MainMenuVariables.MenuState = "clear";
        UI.SetActive(false);
    }

    public void FastReload(string scene)
    {
        Application.LoadLevel(scene);
    }

    public void Disable(GameObject go)
    {
        go.SetActive(false);
    }

    public void SetActive(GameObject go)
    {
        go.SetActive(true);

    }

    public void DisThenActive(GameObject go)
    {
        StartCoroutine(disThenAct(go));
    }

    /// <summary>
    /// Activates go one frame after the call. The coroutine belongs to this component, so
    /// deactivating this object first cancels it.
    /// </summary>
    private IEnumerator disThenAct(GameObject go)
    {
        yield return null;
        go.SetActive(true);

    }

    /// <summary>
    /// Finds the object named "GM" again on every call, overwriting whatever myGm held.
    /// </summary>
    public void StartGame()
    {
        MainMenuVariables.MenuState = "play";
        myGm = GameObject.Find("GM").GetComponent<GM>();

        myGm.StartGame();
    }

    /// <summary>
    /// 1 shows story mode and 2 shows score mode; 0 or any other value changes nothing.
    /// </summary>
    public void ChangeMenu(int menu)
    {
        if (menu == 1)
        {
            storyMode.SetActive(true);
            scoreMode.SetActive(false);
        }
        else if (menu == 0)
        {
        }
        else if (menu == 2)
        {
            storyMode.SetActive(false);
            scoreMode.SetActive(true);
        }

    }

    public void LoadScene(string whatSceneToLoad)
    {
        UserInformation.opened = true;
        PPSerialization.Save("opened", UserInformation.opened);
        myLM.startLoading(whatSceneToLoad);
    }

    public void closePolaroid()
    {
        polaroid.SetActive(false);
        closePicBtn.SetActive(false);
    }

    public void stageTextAnimation()
    {
        stagetext.SetActive(false);
    }

    /// <summary>
    /// Adds 100 money per call and saves it. UIManager.Start resets AdWatched to false.
    /// </summary>
    public void watchAd()
    {
        MainMenuVariables.AdWatched = true;
        UserInformation.money = UserInformation.money + 100;

        PPSerialization.Save("money", UserInformation.money);

    }
    /// <summary>
    /// Example: with money 500 and BuyingAmount 300, money becomes 200. BuyingChar becomes the
    /// current character and is appended to the owned list, and all three values are saved before
    /// "giant" loads.
    /// </summary>
    public void BuyCharNew()
    {

        UserInformation.nowCharacter = MainMenuVariables.BuyingChar;
        UserInformation.character.Add(MainMenuVariables.BuyingChar);

        UserInformation.money = UserInformation.money - MainMenuVariables.BuyingAmount;


        PPSerialization.Save("money", UserInformation.money);
        PPSerialization.Save("nowCharacter", UserInformation.nowCharacter);
        PPSerialization.Save("character", UserInformation.character);


        LoadScene("giant");
    }

    /// <summary>
    /// Mathf.Max keeps progress from going down: progress 3 with BuyingWorld "2" stays 3, while "5"
    /// gives 5. int.Parse throws on non-numeric text, and nothing after it then runs.
    /// </summary>
    public void BuyWorldNew()
    {
        UserInformation.worldProgress = Mathf.Max(UserInformation.worldProgress, int.Parse(MainMenuVariables.BuyingWorld));

        UserInformation.money = UserInformation.money - MainMenuVariables.BuyingAmount;

        PPSerialization.Save("money", UserInformation.money);
        PPSerialization.Save("worldProgress", UserInformation.worldProgress);

        LoadScene("giant");
    }
    /// <summary>
    /// Charges a fixed 100, independent of BuyingAmount, and changes no owned list.
    /// </summary>
    public void buyChar()
    {
        UserInformation.money = UserInformation.money - 100;
        PPSerialization.Save("money", UserInformation.money);
    }

    public void lottoScene()
    {
        myLM.lottoScene();
    }

    /// <summary>
    /// Application.Quit is ignored in the editor, where only the log line shows.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();

        Debug.Log("exit game");
    }

}
