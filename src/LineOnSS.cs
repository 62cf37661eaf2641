using UnityEngine;

public class LineOnSS : MonoBehaviour {
	private LineRenderer lr;
	private Transform seesaw;
	float p;
	// Use this for initialization
	void Start () {
		lr = GetComponent <LineRenderer> ();
		seesaw = GameObject.Find ("seesaw").transform;
	}
	
	// Update is called once per frame
	void Update () {
		linerender ();
	}
	public void linerender () {
		// This reads the quaternion's z component, not an angle in degrees; f scales it by
		// 0.3926991.
		float t = seesaw.transform.localRotation.z;
		float f = t / (0.3926991f);
		float a = 0.3f; // a : 직선이 없어지기 시작하는 각도에 대한 비율
		p = p + t * 3;
		// Alpha is 0 at f = a and 1 at f = 1; below a it goes negative. E.g. f = 0.65 gives end
		// alpha 0.5.
		lr.startColor = new Color ((f), 0, 0, 0.3f*((f-a)/(1-a)));
		lr.endColor = new Color ((f), 0, 0, ((f-a)/(1-a)));
	}
}
