/*
 * Moves the camera after the player during play. findPlayerForGame starts a coroutine that polls
 * each frame for the Player-tagged object, records its offset from the camera and then enables
 * following. Each Update sets the field of view or orthographic size from Sight. It then moves the
 * camera with either CamLerp, which eases back to the recorded offset raised by the StageMaker's
 * life, or CamFollow, which orbits at Distance and Angle around the player plus a smoothed delta.
 * Both paths read mySM.playerTurned to pick their offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class followPlayer : MonoBehaviour
{
    public Option option;
    public Vector3 diff = new Vector3();
    public GameObject player;
    public bool follow;
    public StageMaker mySM;
    public GM myGM;
    public float surfaceLife;
    public bool Persepective;
    public float Sight;
    public float Distance;
    public Vector3 delta = new Vector3();
    public Vector2 Angle = new Vector2();
    public float LerpToGoal;
    public float LifeLerp;
    public float TurnLerp;
    public bool RealtimeLookat;
    public bool newmode;
    public Vector3 Delta_turned;
    public Vector3 Delta_normal;
    bool isFirst;
    public Camera cam;

    public void findPlayerForGame()
    {
        isFirst = true;
        StartCoroutine(findPlayer());
    }

    private void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if (player != null && !myGM.dead && MainMenuVariables.MenuState == "play")
        {

            // The view narrows as Distance grows: Distance 10 with Sight 1 gives 290 / 10 * 1 = 29
            // degrees.
            if (!cam.orthographic)
                cam.fieldOfView = 290 / Distance* Sight;
            else
                cam.orthographicSize = 2.5f*Sight;


            if (follow)
            {
                if (!newmode)
                    CamLerp();
                else
                    CamFollow();
            }
                
        }

            
    }

    

    public void CamLerp()
    {
        if (mySM.playerTurned)
        {
            // Negative life is clamped to 0, so the camera never sits below its base offset; the
            // turned case adds 1.5 on z where the normal case adds 1.1 on x.
            transform.position = Vector3.Lerp(transform.position,
                player.transform.position - diff + new Vector3(0, Mathf.Max(0,mySM.life), 1.5f), option.camLerpSpeed);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position,
                player.transform.position - diff + new Vector3(1.1f, Mathf.Max(0,mySM.life), 0), option.camLerpSpeed);
        }
    }
    public void CamFollow()
    {
        if(isFirst)
        {
            
            isFirst = false;
        }

        if (mySM.playerTurned)
        {
            delta = new Vector3( Mathf.Lerp(delta.x, Delta_turned.x, TurnLerp),  Mathf.Lerp(delta.y, 0.5f, LifeLerp), Mathf.Lerp(delta.z, Delta_turned.z, TurnLerp));
        }
        else
        {
            delta = new Vector3( Mathf.Lerp(delta.x, Delta_normal.x, TurnLerp),  Mathf.Lerp(delta.y, 0.5f, LifeLerp), Mathf.Lerp(delta.z, Delta_normal.z, TurnLerp));
        }

        // Angle.x turns the offset around the y axis and Angle.y tilts it up; Angle (0,0) places
        // the camera Distance along +z from the player plus delta.
        Vector3 campos = player.transform.position + delta + Distance *
                            new Vector3(Mathf.Sin(Angle.x* Mathf.Deg2Rad)*Mathf.Cos(Angle.y* Mathf.Deg2Rad),Mathf.Sin(Angle.y*Mathf.Deg2Rad), Mathf.Cos(Angle.x* Mathf.Deg2Rad)*Mathf.Cos(Angle.y* Mathf.Deg2Rad));

        transform.position = Vector3.Lerp(transform.position, campos, LerpToGoal);

        if(RealtimeLookat)
            transform.LookAt(player.transform.position + delta);
    }

    IEnumerator findPlayer()
    {
        while (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            yield return null;
        }

        // diff is player minus camera, so CamLerp subtracts it to keep this starting spacing.
        diff = player.transform.position - transform.position;

        follow = true;
    }
}
