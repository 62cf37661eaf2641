/*
 * Start finds this object's Animator and the StageMaker on "StageManager". Stop clears the death
 * flags and destroys the object, and StopMove clears the move flag.
 */
using UnityEngine;

public class cancel : MonoBehaviour {

	public Animator animation;
	public StageMaker mySM;
	
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animator>();
		mySM = GameObject.Find("StageManager").GetComponent<StageMaker>();
	}
	
	void Stop()
	{
		animation.SetBool("jumpDie", false);
		animation.SetBool("Die", false);
		Destroy(this.gameObject);
	}
	
	void StopMove()
	{
		animation.SetBool("move", false);
	}
	
}
