using UnityEngine;

public class makeSound : MonoBehaviour {
    public int time;
	private float volume;
	private int what;
    
    // Start is called before the first frame update
    void Awake() {
        // Count is in frames, so the delay between sounds depends on frame rate.
        time = Random.Range(100, 500);
    }

    // Update is called once per frame
    void Update() {
        if (time<0) {
            what = GetComponent<SoundManager>().soundList.Length;
			volume = Random.Range(0.5f, 1f); 
			Debug.Log("make Sound");
            // The int Random.Range excludes the upper bound and starts at 1, so clip 0 is never
            // chosen.
            GetComponent<SoundManager>().MakeSound(Random.Range(1, what), volume);
            time = Random.Range(100, 500);
        }
        else {
            time--;
        } 
    }
}
