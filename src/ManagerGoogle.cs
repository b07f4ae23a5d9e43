/*
 * Wraps the shared AdmobManager so the game can show or hide a banner and show an interstitial no
 * more than once every banner_time seconds, skipping both when adverts are disabled. Init must run
 * first, and disabling ads also hides purchase_btn.
 */
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{

	public static ManagerGoogle Instance;

	public GameObject purchase_btn;

	private float last_banner_time = 0;
	/// <summary>
	/// last_banner_time starts at 0, so the first interstitial can show once Time.time reaches 90.
	/// </summary>
	private float banner_time = 90;



	void Awake()
	{

		Instance = this;

	}

	public void Init()
	{
		AdmobManager.Instance.Init(true, false);
		if (AdmobManager.Instance.isAdvertsDisabled)
			purchase_btn.SetActive(false);
	}

	public void InitFacebook()
	{
	}

	void FacebookPost()
	{
	}

	public void FacebookButton()
	{
	}

	public void LoadInterstitialAd() {
		AdmobManager.Instance.LoadBanner (false);
	}

	public void ShowFullscreenBanner() {

		if (!IsAdmobDisabled()) {

			float _time = Time.time;

			if ((_time - last_banner_time) >= banner_time) {

				last_banner_time = _time;

				AdmobManager.Instance.ShowInterstitial ();
			}

		}
		
	}

	public void HideSmallBanner (){
		AdmobManager.Instance.HideBanner ();
	}

	public void ShowSmallBanner (){

		if (!IsAdmobDisabled()) {
			AdmobManager.Instance.ShowBanner ();
		}
		
	}

	public void DisableAdmob(){
		AdmobManager.Instance.DisableAllAds ();
		purchase_btn.SetActive(false);
	}

	public bool IsAdmobDisabled(){
		return AdmobManager.Instance.isAdvertsDisabled;
	}


}
