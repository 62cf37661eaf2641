/*
 * Makes an animated creature wander at random. After a 1-second pause, the coroutine loops
 * forever: it walks a random number of steps, plays its action animation, or idles for 0.3
 * seconds. Turns are quarter turns about y, and after each step the facing snaps to the nearest
 * multiple of 90°.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ramdomMove : MonoBehaviour {

    public float JumpLenght;
    public float MoveFrequency;
    public float ActionFrequency;
    public Vector2 StepMinMax;
    Animator anim;
    Transform tr;
    Rigidbody rb;

    void Start() {
        anim = GetComponent<Animator>();
        tr = transform;
        rb = GetComponent<Rigidbody>();
        // anim.speed scales playback, so the waits below divide clip lengths by the same value. A
        // JumpLenght of 0 makes those waits infinite.
        anim.speed = JumpLenght;

        StartCoroutine(randomMove());
    }

    IEnumerator randomMove()
    {

        yield return new WaitForSeconds(1f);
        while (true){
            if(Random.Range(0f,1f)< MoveFrequency){
                // The float range is cast down, so StepMinMax (2, 5) gives mostly 2 to 4 steps.
                int walkcount = (int)Random.Range(StepMinMax.x, StepMinMax.y);
                turn(0.4f);
                while (walkcount > 0)
                {
                    turn(0.2f);
                    anim.SetTrigger("walk");
                    // Steps the way the creature faces.
                    rb.velocity = tr.forward * 3;
                    // Clip 1 serves as the walk length and clip 2 below as the action length, so
                    // the controller needs at least three clips in that order.
                    yield return new WaitForSeconds(anim.runtimeAnimatorController.animationClips[1].length/JumpLenght);
                    adj();
                    walkcount--;
                }

            }else if (Random.Range(0f, 1f) < ActionFrequency){
                // This branch is reached through a second roll, so the action chance is (1 −
                // MoveFrequency) × ActionFrequency: 0.3 and 0.5 give 0.35.
                anim.SetTrigger("action");
                yield return new WaitForSeconds(anim.runtimeAnimatorController.animationClips[2].length/ JumpLenght);


            }
            else
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
    public void turn(float p)
    {
        if (Random.Range(0f,1f)< p){
            if(Random.Range(0f,1f)<0.5f){
                tr.Rotate(new Vector3(0,90f,0));
            }
            else
            {
                tr.Rotate(new Vector3(0, -90f, 0));
            }
        }
    }
    public void adj()
    {
        float yrotate = tr.rotation.eulerAngles.y;
        while (yrotate > 360)
            yrotate -= 360;
        while (yrotate < 0)
            yrotate += 360;
        // 267° gives 2.97, which rounds to 3 and snaps to 270°; 350° rounds to 4, the same as 0°.
        // Any x or z tilt is cleared.
        yrotate = Mathf.RoundToInt(yrotate / 90f);
        if (yrotate == 0 || yrotate == 4)
            tr.rotation = Quaternion.Euler(new Vector3(0, 0,0));
        if (yrotate == 1)
            tr.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        if (yrotate == 2)
            tr.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        if (yrotate == 3)
            tr.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
    }


}
