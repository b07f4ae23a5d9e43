/*
 * Stand-in of the ads service: it shows no ads, it only keeps its state and prints what it
 * would show.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {

	public static AdmobManager Instance;

	public bool isAdvertsDisabled = false;
	public bool bannerShown = false;
	public int interstitialsShown = 0;

	void Awake() {
		Instance = this;
	}

	public void Init(bool banner, bool testing) {
		print("[ads stand-in] init " + banner + " " + testing);
	}

	public void LoadBanner(bool show) {
		print("[ads stand-in] banner loaded");
		if (show)
			ShowBanner();
	}

	public void ShowBanner() {
		if (isAdvertsDisabled)
			return;
		bannerShown = true;
		print("[ads stand-in] banner shown");
	}

	public void HideBanner() {
		bannerShown = false;
		print("[ads stand-in] banner hidden");
	}

	public void ShowInterstitial() {
		if (isAdvertsDisabled)
			return;
		interstitialsShown++;
		print("[ads stand-in] interstitial shown");
	}

	public void DisableAllAds() {
		isAdvertsDisabled = true;
		HideBanner();
		print("[ads stand-in] all ads disabled");
	}
}
