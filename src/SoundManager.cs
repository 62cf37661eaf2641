using UnityEngine;

public class SoundManager : MonoBehaviour {
    AudioSource source;    
    public AudioClip[] soundList;
    // Start is called before the first frame update
    void Awake() {
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// num must be a valid index into soundList.
    /// </summary>
    public void MakeSound(int num, float volume) {
        source.PlayOneShot(soundList[num],volume);
    }
}
