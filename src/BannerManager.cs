/*
 * Picks which promo banners to show from the player's gold, ad-removal, purchase and ad-watched
 * state, then lays them out. CheckBanners reads the state through CheckState, turns it into a
 * BannerState code and calls PlaceBanners. PlaceBanners sets each chosen banner's BannerMotion
 * target x and frame delay, then enables it. DisableBanners hides everything once a banner is
 * pressed, and ReplaceBanners re-checks gold for the mixed states and shows the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerManager : MonoBehaviour {
	public int BannerState;
	public GameObject Panel_banner; // 배너가 그려지는 패널

	public GameObject banner_AD; // AD시청!
	public GameObject banner_LOTTO; // (얼마)금화와 광고제거로 도전기회 x10
	public GameObject banner_INAPP_CHAR; // 인-앱으로 캐릭터 20% 할인
	public GameObject banner_INAPP_GOLD; // 인 앱으로 금화
	public GameObject banner_REVIEW; // 리뷰 남기기
	public GameObject banner_line; // 경계선

	public bool NoAds; // 광고제거
	public bool AdSave; // 광고시청 기록
	public bool buybuybuy; // 광고시청완료 10중 N의 확률로 재시청 or 구매
	public bool bought; // 구매 여부
	public bool EnoughGold; // 충분한 금화 여부
	public bool goldChance; // 광고시청하지 않아도 됨
	// Use this for initialization
	void Start () {
	}
	/// <summary>
	/// The gold threshold is 100 coins. AdSave is a copy, so clearing it below does not change
	/// MainMenuVariables.AdWatched.
	/// </summary>
	public void CheckState () {
		EnoughGold = UserInformation.money >= 100;
		AdSave = MainMenuVariables.AdWatched;
	}
	public void CheckBanners() {
		CheckState ();
		// These checks run in order and a later match overwrites BannerState; e.g. no gold, NoAds
		// and not bought first gives 0, then the check at 83 turns it into 4 or 5.
		if (!EnoughGold & NoAds & !bought) {
			BannerState = 0;
		}
		if (!EnoughGold & !NoAds & !bought & !AdSave) {
			BannerState = 1;
		}
		if (!EnoughGold & !NoAds & !bought & AdSave) {
			BannerState = 0;
			// Integer Random.Range(0, 10) yields 0 to 9: 5–9 drops the ad record, while 0–4 sets
			// buybuybuy so the purchase check below switches the state to 4 or 5.
			int temp = UnityEngine.Random.Range (0, 10);
			if (temp > 4) {
				AdSave = false;
			} else {
				buybuybuy = true;
			}
		}
		if (EnoughGold & NoAds & !bought) {
			BannerState = 2;
		}
		if (EnoughGold & !NoAds & !bought & !AdSave) {
			BannerState = 3;
		}
		if (EnoughGold & !NoAds & !bought & AdSave) {
			BannerState = 2;
			int temp = UnityEngine.Random.Range (0, 10);
			if (temp > 4) {
				AdSave = false;
			} else {
				buybuybuy = true;
			}
		}
		// Example: money 50, no NoAds, not bought, AdSave true and a roll of 3 give state 0 with
		// buybuybuy set; with goldChance false this makes state 4 and clears both flags.
		if ((!EnoughGold & NoAds & !bought) | buybuybuy) { 
			if (goldChance) {
				BannerState = 5;
				buybuybuy = false;
				AdSave = false;
			} else {
				BannerState = 4;
				buybuybuy = false;
				AdSave = false;
			}
		}
		if (!EnoughGold & NoAds & bought) {
			BannerState = 6;
		}
		if (!EnoughGold & !NoAds & bought & !AdSave) {
			BannerState = 7;
		}
		// buybuybuy set here is not used in this call, because the check at 83 has already run; it
		// takes effect on the next CheckBanners.
		if (!EnoughGold & !NoAds & bought & AdSave){
			BannerState = 6;
			int temp = UnityEngine.Random.Range (0, 10);
			if (temp > 4) {
				AdSave = false;
			} else {
				buybuybuy = true;
			}
		}
		if (EnoughGold & bought) {
			BannerState = 8;
		}

		PlaceBanners ();
	}
	/// <summary>
	/// Hides all five banners and the divider line but leaves Panel_banner as it is.
	/// </summary>
	public void disableAll() {
		banner_AD.SetActive (false);
		banner_INAPP_CHAR.SetActive (false);
		banner_INAPP_GOLD.SetActive (false);
		banner_LOTTO.SetActive (false);
		banner_REVIEW.SetActive (false);
		banner_line.SetActive (false);
	}
	public void DisableBanners() {
		disableAll();
		Panel_banner.SetActive (false);
	}
	public void ReplaceBanners() {
		// Only the mixed states 1, 3, 5 and 7 are re-checked against the 100-coin threshold; any
		// other state keeps its value.
		switch (BannerState) {
		case 1:
			if (UserInformation.money >= 100) {
				BannerState = 3;
			} else {
				BannerState = 1;
			}
			break;
		
		case 3:
			if (UserInformation.money >= 100) {
				BannerState = 3;
			} else {
				BannerState = 1;
			}
			break;
		
		case 5:
			if (UserInformation.money >= 100) {
				if (!NoAds) { // 광고제거 없는경우 광고 붙이기
					BannerState = 3;
				} else {
					BannerState = 2;
				}
			} else {
				BannerState = 5;
			}
			break;
		
		case 7:
			if (UserInformation.money >= 100) {
				BannerState = 8;
			} else {
				BannerState = 7;
			}
			break;
		}
		Panel_banner.SetActive (true);
		PlaceBanners ();
	}
	private void PlaceBanners(){
		banner_line.SetActive (true);
		// State 0, or any value without a case, shows only the divider line.
		switch (BannerState) {
		case 1:
			// x and waitingTime are set before SetActive because BannerMotion's OnEnable starts
			// the slide coroutine that reads them.
			banner_AD.GetComponent<BannerMotion> ().x = 0;
			banner_AD.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_AD.SetActive (true);
			break;
		case 2:
			banner_LOTTO.GetComponent<BannerMotion> ().x = 0;
			banner_LOTTO.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_LOTTO.SetActive (true);
			break;
		case 3:
			// Two-banner layout: the left banner at -173 waits 40 frames and the right one at 177
			// waits 20, so the right one slides in first.
			banner_AD.GetComponent<BannerMotion> ().x = -173;
			banner_LOTTO.GetComponent<BannerMotion> ().x = 177;
			banner_AD.GetComponent<BannerMotion> ().waitingTime = 40;
			banner_LOTTO.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_AD.SetActive (true);
			banner_LOTTO.SetActive (true);
			break;
		case 4:
			banner_INAPP_CHAR.GetComponent<BannerMotion> ().x = 0;
			banner_INAPP_CHAR.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_INAPP_CHAR.SetActive (true);
			break;
		case 5:
			banner_INAPP_GOLD.GetComponent<BannerMotion> ().x = 0;
			banner_INAPP_GOLD.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_INAPP_GOLD.SetActive (true);
			break;
		case 6:
			banner_REVIEW.GetComponent<BannerMotion> ().x = 0;
			banner_REVIEW.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_REVIEW.SetActive (true);
			break;
		case 7:
			banner_AD.GetComponent<BannerMotion> ().x = -173;
			banner_REVIEW.GetComponent<BannerMotion> ().x = 177;
			banner_AD.GetComponent<BannerMotion> ().waitingTime = 40;
			banner_REVIEW.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_AD.SetActive (true);
			banner_REVIEW.SetActive (true);
			break;
		case 8:
			banner_REVIEW.GetComponent<BannerMotion> ().x = -173;
			banner_LOTTO.GetComponent<BannerMotion> ().x = 177;
			banner_REVIEW.GetComponent<BannerMotion> ().waitingTime = 40;
			banner_LOTTO.GetComponent<BannerMotion> ().waitingTime = 20;
			banner_REVIEW.SetActive (true);
			banner_LOTTO.SetActive (true);
			break;
		}
	}
}
