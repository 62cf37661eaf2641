/*
 * Plays sounds through the SoundManager on the same object by index: 0 when HitPlayer is called, 1
 * from actionsound, and 2 once the ocean's z passes this object's z while makesound is set.
 */
using UnityEngine;

public class FXspeaker : MonoBehaviour
{
    public bool makesound;
    int time;
    GameObject water;
    bool normalbook;
    void Start()
    {
        time = 30;
        water = GameObject.Find("ocean").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        if (makesound)
            watersound();
    }
    void watersound() {
        if (water.transform.position.z  > transform.position.z)
        {
            GetComponent<SoundManager>().MakeSound(2,1f);
            // Clearing the flag makes the water sound play once each time makesound is set.
            makesound = false;
        }          

    }
    public void HitPlayer()
    {
        GetComponent<SoundManager>().MakeSound(0,1f);

    }
    public void actionsound() {
        GetComponent<SoundManager>().MakeSound(1,1f);
    }
}
