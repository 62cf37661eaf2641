/*
 * Keeps a static heart count shared with other scripts, loaded through PPSerialization in Awake
 * and saved again after each refill. Inspector values are copied into static fields first, so code
 * reading maxHearts or refillByAd depends on this Awake having run.
 */
using UnityEngine;
using UnityEngine.UI;
public class heartManager : MonoBehaviour
{
    public static float hearts;

    public float maxHearts_;
    public float refillByAd_;
    public float refillByStage_;
    public static float maxHearts;
    public static float refillByAd;
    public static float refillByStage;
    public Text heartText;

    void Awake()
    {
        maxHearts = maxHearts_;
        refillByAd = refillByAd_;
        refillByStage = refillByStage_;

        if (PlayerPrefs.HasKey("hearts"))
        {
            hearts = (float)PPSerialization.Load("hearts");
        }
        else
        {
            hearts = maxHearts;
            PPSerialization.Save("hearts", hearts);
        }

        // A stored count above a lowered maximum is cut back to that maximum.
        if (hearts > maxHearts)
        {
            hearts = maxHearts;
        }

    }

    void Update()
    {

        heartText.text = hearts + "/" + maxHearts;
    }

    public void FillheartFull()
    {
        hearts = maxHearts;
        PPSerialization.Save("hearts", hearts);
    }
    public void Fillheart5()
    {
        hearts += refillByAd;
        if (hearts > maxHearts)
        {
            hearts = maxHearts;
        }

        PPSerialization.Save("hearts", hearts);
 
    
    }
}
