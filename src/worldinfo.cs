/*
 * On enable, fills the world button with saved progress for the current world, or shows the best
 * score and hides the slider when nowWorld is 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class worldinfo : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

    void OnEnable()

    {
        if (UserInformation.nowWorld != 100)
        {
            int world = UserInformation.nowWorld;
            int lastLevel = (int)PPSerialization.Load("lastStage" + world.ToString());
            // The slider fills one percent per saved stage, e.g. lastStage 37 fills 0.37, matching
            // the "/100" label.
            transform.Find("btn").Find("Slider").Find("Image (1)").GetComponent<Image>().fillAmount = lastLevel * 0.01f;
            transform.Find("btn").Find("Text_level").GetComponent<Text>().text = "진도:   " + lastLevel.ToString() + "/100";
            // The name shows world + 1, so world 0 is labelled 1.
            transform.Find("btn").Find("Text_name").GetComponent<Text>().text = "월드 " + (world + 1).ToString();
        }
        else
        {
            transform.Find("btn").Find("Slider").gameObject.SetActive(false);
            transform.Find("btn").Find("Text_level").GetComponent<Text>().text = "최고점수:   " + UserInformation.bestscore.ToString();
            transform.Find("btn").Find("Text_name").GetComponent<Text>().text = "무한모드";
        }
    }
}
