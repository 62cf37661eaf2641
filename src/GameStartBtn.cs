/*
 * Starts a round on pointer release: sets MenuState to "play", calls StartGame on the GM found by
 * name in Awake, then hides mainPanel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameStartBtn : MonoBehaviour ,IPointerUpHandler {
    GM myGm;
    GameObject QuestPanel;
    public GameObject mainPanel;
    public GameObject heartPopup;

    void Awake()
    {
        myGm = GameObject.Find("GM").GetComponent<GM>();
        QuestPanel = GameObject.Find("Panel_Quest");
    }

	public void OnPointerUp(PointerEventData eventdata){

		MainMenuVariables.MenuState = "play";


	    myGm.StartGame();
            
			mainPanel.SetActive(false);



	}

}
