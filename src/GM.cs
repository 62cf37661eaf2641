/*
 * Drives the game state kept in MainMenuVariables. StartGame sets "play", shows keys, makes each
 * listed camera find the player and, when Auto is set, starts the stage maker's Auto routine.
 * During "play", Update checks dead every frame; once it is true, the state becomes "end" and keys
 * are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class GM : MonoBehaviour {
	
	public Camera cam;
	public List<Camera> cams;
	public float score;

	public bool dead;
	public GameObject keys;
    public bool Auto;

    public StageMaker mySM;

    public GameObject endPanel;

    // Update is called once per frame
    void Update () {
        if (MainMenuVariables.MenuState == "play"){
			Gameover ();
			}
	}

    public void StartGame(){
		MainMenuVariables.MenuState = "play";

        if (Auto)
        {
            StartCoroutine(mySM.Auto(0.3f));
        }

        keys.SetActive (true);

		for(int i = 0; i < cams.Count; i++){
			cams[i].GetComponent<followPlayer> ().findPlayerForGame ();
			}

		}

    public void Gameover(){

		if(dead){
			MainMenuVariables.GameOver = true;
			MainMenuVariables.MenuState = "end";
            keys.SetActive(false);
        }
	}
}
