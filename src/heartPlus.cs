using UnityEngine;
using UnityEngine.UI;

public class heartPlus : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Relies on heartManager's Awake having already set refillByAd.
        GetComponent<Text>().text = "+"+heartManager.refillByAd;
    }
}
