using UnityEngine;

/// <summary>
/// Hides its object on the second Update after Start, leaving it active for one frame.
/// </summary>
public class editGroup : MonoBehaviour {
    int wait;
	// Use this for initialization
	void Start () {
        wait = 0;
    }
	
	// Update is called once per frame
	void Update () {
	    if(wait == 0)
        {
            wait++;
        }
        else if(wait == 1)
        {
            gameObject.SetActive(false);
            wait++;
        }
	}
}
