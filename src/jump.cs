/*
 * When finishedJumping runs, snaps this object onto StageMaker's first queued tile unless that
 * tile's BoolSheet flag is set, then drops the tile from the queue.
 */
using UnityEngine;

public class jump : MonoBehaviour
{
	public Animator animation;
	public StageMaker mySM;
    // Start is called before the first frame update
    void Start()
    {
        animation = GetComponent<Animator>();
        mySM = GameObject.Find("StageManager").GetComponent<StageMaker>();
    }

    private void finishedJumping()
	{
        if (mySM.tileList[0]!=null && !mySM.BoolSheet[0])
        {
            transform.position = mySM.tileList[0].transform.position;
        }
        mySM.tileList.RemoveAt(0);

    }
}
