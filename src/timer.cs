/*
 * Counts down from maxTime each time it is enabled and shows the remaining seconds, rounded, in
 * its own Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
    public Text time;
    public float maxTime;
    float timeleft;

    void OnEnable()
    {
        time = GetComponent<Text>();
        timeleft = maxTime;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        time.text = Mathf.RoundToInt(timeleft).ToString();
    }
}
