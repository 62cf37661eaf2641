/*
 * Fills the world-select buttons and per-world stage panels from UserInformation and saved medal
 * counts. Each world panel holds 11 pages of 9 buttons. The same page and child arithmetic finds a
 * button from its stage index, both when renaming them all and when updating one after play.
 * ResetAll draws everything, then hides the three world panels.
 */
using System.Diagnostics.Tracing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class infoManager : MonoBehaviour {
	public GameObject[] worldBtn;
	public GameObject[] worldBtnslider;
	public GameObject[] worldBtnlock;
	public GameObject[] text;
	public Text BestScoreText;
	public GameObject scoreLock;
	public GameObject[] worldPanel;

	// Start is called before the first frame update
	void Start() {
		ResetAll();
	}

	public void ResetAll() {
		worldBtnInfo(0);
		worldBtnInfo(1);
		worldBtnInfo(2);
		worldPanelInfo(0);
		worldPanelInfo(1);
		worldPanelInfo(2);
		worldPanel[0].SetActive(false);
		worldPanel[1].SetActive(false);
		worldPanel[2].SetActive(false);
	}
	public	void worldPanelInfo(int world) {
		for (int i=0; i<11; i++) {
			for (int j=0; j<9; j++) {
				// Buttons are renamed to their 0-based index (0–98) and labelled one higher;
				// StageButton parses that name.
				GameObject stageBtn = worldPanel[world].transform.Find("ScrollView_Complete/ScrollView/Page_" + (i + 1).ToString()).gameObject.transform.GetChild(j).gameObject;
				stageBtn.name = (i * 9 + j).ToString();
				stageBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = (i * 9 + j + 1).ToString();

				// The saved medal count hides that many covers: a count of 2 hides cover1 and
				// cover2 and shows cover3.
				int medalCase = PPSerialization.intLoad("Medal" + world + "-" + (i * 9 + j));
				for (int m=0; m<3; m++) {
					if (medalCase>m) {
						stageBtn.transform.Find("cover"+(m+1)).gameObject.SetActive(false);
					} else {
						stageBtn.transform.Find("cover" + (m + 1)).gameObject.SetActive(true);
					}
				}
			}

		}
	}
	public void SetStageInfo(int world, int stage) {
		// Page and child come from division and remainder: stage 20 is Page_3, child 2.
		GameObject stageBtn = worldPanel[world].transform.Find("ScrollView_Complete/ScrollView/Page_" + (stage / 9 + 1).ToString()).gameObject.transform.GetChild(stage % 9).gameObject;
		for (int m=0; m<3; m++) {

			int medalCase = PPSerialization.intLoad("Medal" + world + "-" + stage);
			if (medalCase>m) {
				stageBtn.transform.Find("cover" + (m + 1)).gameObject.SetActive(false);
			} else {
				stageBtn.transform.Find("cover" + (m + 1)).gameObject.SetActive(true);
			}
		}

		if (stage < 98) {
			// 98 is the last index, so a next button exists only for stages below it.
			GameObject nextBtn = worldPanel[world].transform.Find("ScrollView_Complete/ScrollView/Page_" + ((stage+1)/9 + 1).ToString()).gameObject.transform.GetChild((stage+1) % 9).gameObject;
			nextBtn.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1);
			nextBtn.transform.Find("shadow").gameObject.SetActive(true);
		}
	}
	public void worldBtnInfo(int world) {
		bool check;
		// Worlds past worldProgress are locked and keep their previous slider and text.
		if ((world > UserInformation.worldProgress)) {
			worldBtnlock[world].SetActive(true);
			check = false;
		} else {
			worldBtnlock[world].SetActive(false);
			check = true;
		}
		if (UserInformation.scoreModeOpened) {
			scoreLock.SetActive(false);
		} else {
			scoreLock.SetActive(true);
		}
		if (check) {
			int laststage = UserInformation.bestStage[world];
			// A bestStage of 49 fills the slider to 0.49 and shows 50 of 100.
			worldBtnslider[world].GetComponent<Image>().fillAmount = laststage*0.01f;
			text[world].GetComponent<Text>().text = "진도:   "+(laststage+1).ToString()+"/100";
		}
		BestScoreText.text = "최고점수:   "+UserInformation.bestscore.ToString();
	}
	public	void ScoreBtnInfo() {
		// The best-score text refreshes here only in the mode where nowWorld is 100.
		if (UserInformation.nowWorld==100) {
			BestScoreText.text = "최고점수:   "+UserInformation.bestscore.ToString();
		}
	}
}
