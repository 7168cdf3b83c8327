/*
 * Runs the splash sequence. After 0.1 s the white fade-out plays, three seconds after it finishes
 * the white fade-in plays, and then the GamePlay scene loads. A saved LoadedSplash flag records
 * that the splash has started.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {

	GameNotificationEffect fadeInWhite;
	GameNotificationEffect fadeOutWhite;
	
	// Splash Callback delegate
	private static System.Action ef;
	
	// Use this for initialization
	void Start () {
		fadeInWhite = transform.Find("fadein_white").GetComponent<GameNotificationEffect>();
		fadeOutWhite = transform.Find("fadeout_white").GetComponent<GameNotificationEffect>();
		Invoke("FadeToLogo",.1f);
		PlayerPrefs.SetInt("LoadedSplash",1);
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	void FadeToLogo()
	{
		fadeOutWhite.Activate(()=>{
			Invoke("FadeCompanyLogo",3f);
		});
	}
	
	void FadeCompanyLogo()
	{
		fadeInWhite.Activate(false,()=>{
			Application.LoadLevel("GamePlay");
		});
	}
}
