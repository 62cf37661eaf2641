/*
 * In-game HUD singleton. Awake sets MenuState to "menu", clears the GameOver flag and finds GM;
 * Start clears AdWatched and restores normal time scale. Update refreshes the score text during
 * "play" and the best-score text during "end", but only when nowWorld is at least 100. It also
 * polls for game over. Once MainMenuVariables.GameOver is true, GameOver runs a single time: it
 * switches to "end", checks banners, saves the best score and shows endPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager> {
   public Text scoreText;
   public Text bestscoreText;
   public GM myGM;
      /// <summary>
      /// Latch that limits the game-over handling to one run per component.
      /// </summary>
      bool DidGameOver = false;
   public GameObject endPanel;
   public BannerManager myBM;

   protected UIManager() {
   }
   
   // Use this for initialization
   void Awake () {
     MainMenuVariables.MenuState =  "menu";
     MainMenuVariables.GameOver = false;
      myGM = GameObject.Find("GM").GetComponent<GM>();
   }
	
   void Start()
   {
      MainMenuVariables.AdWatched = false;
      Time.timeScale = 1f;

   }

   void floatTextChange(Text whatText, float whatFloat)
   {
        if (int.Parse(whatText.text) != whatFloat)
        {
            whatText.text = whatFloat.ToString();
        }
   }

   public void SaveNCheckUserinfo()
   {
      if(myGM.score > UserInformation.bestscore){
        UserInformation.bestscore = myGM.score;
      }

      PPSerialization.Save("bestscore", UserInformation.bestscore);
    }
   // Update is called once per frame
   void Update () {
      if (UserInformation.nowWorld >= 100)
      {    
         if (MainMenuVariables.MenuState == "play")
         {
            scoreText.text = myGM.score.ToString();
         }
         if (MainMenuVariables.MenuState == "end")
         {
            bestscoreText.text = "BEST " + UserInformation.bestscore.ToString();
         }
      }

      GameOver();

   }

    void GameOver()
    {
        if (MainMenuVariables.GameOver && DidGameOver == false)
        {
            DidGameOver = true;
            MainMenuVariables.MenuState = "end";
            myBM.CheckBanners();
            SaveNCheckUserinfo();

            endPanel.SetActive(true);

        }
    }
}
