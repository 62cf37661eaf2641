/*
 * Holds a StageMaker reference; its Unity callbacks are empty.
 */
using UnityEngine;

public class AdScript : MonoBehaviour {

	public StageMaker mySM;
	
	void OnEnable()
	{
	}
	
	void Start () {	
	
		
	}

	void Update () {
	}
}
