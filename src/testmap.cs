/*
 * Editor helper that runs every frame, also in edit mode. A tagged "Object" with children passes
 * its name and tag to them, detaches them and is destroyed, so they get snapped on a later frame.
 * A childless one is snapped to a 0.25 grid.
 */
using UnityEngine;

[ExecuteInEditMode]
public class testmap : MonoBehaviour {

	float deltaclick = 0.0f;
	float grid = 0.25f;


    void Start()
    {

    }
    // Update is called once per frame
	void Update () {
		grid = 0.25f;
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("Object");

			foreach (GameObject obj in objs) {
				if (obj.transform.childCount != 0) {
					for (int i = 0; i < obj.transform.childCount; i++) {
						obj.transform.GetChild (i).gameObject.name = obj.name;
						obj.transform.GetChild (i).gameObject.tag = "Object";
					}
					obj.transform.DetachChildren ();
					DestroyImmediate (obj);
				} else {
					Vector3 pos = obj.transform.position;
				// Rounds each axis to the nearest multiple of grid, for example x 0.6 → 2.4 → 2 →
				// 0.5.
				obj.transform.position = grid * new Vector3 (Mathf.RoundToInt (pos.x / grid), Mathf.RoundToInt (pos.y / grid), Mathf.RoundToInt (pos.z / grid));
				}
			}
			
	}
 

}
