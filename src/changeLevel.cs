/*
 * Save stores the StageMaker's lastStage and this object's Slider value through PPSerialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeLevel : MonoBehaviour {

	public StageMaker mySM;
	public Text text;
	public float amount;

	void Awake() {
 
	}
	
	void Start () {	
		
	}
	
	public void Save(){	
		PPSerialization.Save("lastStage",mySM.lastStage);
		// This reads the Slider on the same GameObject, not the amount field.
		PPSerialization.Save("amount",GetComponent<Slider>().value);
	}
	
	void Update () {
	}
}
