/*
 * Each frame resets the object to the rotation it started with, and destroys it on the 122nd
 * Update, counting down from 120.
 */
using UnityEngine;

public class balloon : MonoBehaviour {
    private Vector3 angle;
    private int timecount = 120;
    void Start () {
	angle = transform.localRotation.eulerAngles;
    }
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.Euler(angle);
        if (timecount-- < 0) Destroy(gameObject);
    }
}
