/*
 * Pairs an Animator with a trigger name and a countdown value, and PlayQue fires the trigger. The
 * countdown is only stored. After the empty constructor, Anim and TriggerName must be set before
 * PlayQue is called.
 */
using UnityEngine;

public class QueClass
{
	private int countDown;
	private Animator anim;
	private string triggerName;
	public QueClass(){
	}

	public QueClass(int delay, Animator ani, string trigger){
		this.countDown = delay;
		this.anim = ani;
		this.triggerName = trigger;
		}
	public Animator Anim {
		get { return this.anim; }
		set { this.anim = value; }
		}

	public string TriggerName {
		get { return this.triggerName; }
		set { this.triggerName = value; }
		}

	public int CountDown {
		set { this.countDown = value; }
		get { return this.countDown; }
		}

	public void PlayQue(){
		this.anim.SetTrigger(this.triggerName);
		}
}
