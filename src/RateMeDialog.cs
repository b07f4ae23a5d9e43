using UnityEngine;

public class RateMeDialog : MonoBehaviour {


	public static RateMeDialog Instance;
	public GameObject dialog;

	private bool enable = false;
	private bool need_ask = false;
	private string ask_key = "need_ask";

	public string package_name;

	private void Awake()
	{
		Instance = this;

	}

	// Use this for initialization
	void Start () {
		Init ();
	}


	public void Init(){

		enable = false;

		dialog.SetActive (false);

		if (PlayerPrefs.HasKey (ask_key)) {
			need_ask = (PlayerPrefs.GetInt (ask_key) == 1);
		} 
		else
		{
			need_ask = true;
			PlayerPrefs.SetInt (ask_key, need_ask ? 1 : 0);
		}
	}

	public bool IsEnabled(){
		return enable;
	}

	public void EnableDialog(bool _enable){

		if (need_ask) {
			enable = _enable;
		}
		else enable = false;

		dialog.SetActive (enable);
	}



	public void AskRate(){
		EnableDialog (need_ask);
	}



	public void RateLater(){
		EnableDialog (false);
	}

	public void RateNow(){
		need_ask = false;
		PlayerPrefs.SetInt (ask_key, need_ask ? 1 : 0);
		#if UNITY_ANDROID
		Application.OpenURL ("market://details?id=" + package_name );
		#endif
		#if UNITY_IOS
		Application.OpenURL ("https://itunes.apple.com/us/app/apple-store/id" + package_name );
		#endif
		EnableDialog (false);
	}

	public void GoToRate(){
		#if UNITY_ANDROID
		Application.OpenURL ("market://details?id=" + package_name );
		#endif
		#if UNITY_IOS
		Application.OpenURL ("https://itunes.apple.com/us/app/apple-store/id" + package_name );
		#endif
		EnableDialog (false);
	}



}
