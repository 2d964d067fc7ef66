using UnityEngine;
using UnityEngine.SocialPlatforms;
using Heyzap;
using UnityEngine.UI;

/// <summary>
/// Shows interstitials on demand, after a delay or every updatetime seconds, muting sound and
/// freezing time while one is up.
/// </summary>
public class GBNHZshow : MonoBehaviour {
	public float updatetime = 120f;

	public bool showOnEnable;
	private float t;
	private bool isPause;
	public GameObject adsWithDelay;

	static GBNHZshow instance;
	public static GBNHZshow Instance {
		get {
			// Searches the scene on every access; null when no instance exists.
			instance = GameObject.FindObjectOfType<GBNHZshow>();
			return instance;
		}
	}

	private void WriteToConsole(string txt) {
		if(GameObject.Find("GBNHZConsole") != null) {
			GameObject.Find("GBNHZConsole").GetComponent<Text>().text = txt;
		}
	}

	public void SetVolume(float x){
		AudioListener.volume = x;
	}

	public void SetTimeScale(float x){
		Time.timeScale = x;
	}

	private void Awake(){
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			// 'show' event is invoked after an ad is displayed.
			if ( adState.Equals("show") )
			{
				// Use this to pause your game.
				PauseOn();
				WriteToConsole("Ads Show");
			}
			// 'hide' event is invoked after an ad is removed from the screen.
			if( adState.Equals("hide") )
			{
				// Use this to unpause your game.
				PauseOff();
				WriteToConsole("Ads Hide");
			}
			// 'click' event is invoked when the user clicks on the ad.
			if( adState.Equals("click") )
			{
				// Use this to note ad interaction in your game's logic.
			}
			// 'failed' event is invoked when an ad fails to be shown. This can
			// happen if the user's connection fails while the SDK is downloading
			// any remaining resources, or if a video file is corrupted or missing.
			if( adState.Equals("failed") )
			{
				WriteToConsole("Ads Failed");
			}
			// 'available' event is invoked when the SDK has finished loading an ad's
			// assets and is ready to be shown.
			if( adState.Equals("available") )
			{
				WriteToConsole("Ads Available");
			}
			// 'fetch_failed' event is invoked when the SDK could not download an ad,
			//  most likely due to the user not being connected to the Internet.
			if( adState.Equals("fetch_failed") )
			{
				WriteToConsole("Ads Fetch Failed");
			}
			// 'audio_starting' and 'audio_finished' are similar to 'show' and 'hide'
			// and are used for pausing background music.
			if( adState.Equals("audio_starting") )
			{
			}
			if( adState.Equals("audio_finished") )
			{
			}
		};
		HZInterstitialAd.SetDisplayListener(listener);
	}

	private void OnEnable(){
		if (showOnEnable)
			Show ();
	}

	private void PauseOn(){
		// Checked before time is zeroed, so a game already paused stays paused after the ad.
		if(Time.timeScale == 0)
			isPause = true;
		SetVolume (0f);
		SetTimeScale (0f);
	}

	private void PauseOff(){
		SetTimeScale (1f);
		if (isPause) {
			SetTimeScale(0f);
			isPause = false;
		}
		SetVolume (1f);
	}

	public void Show(){
		Debug.Log ("Show ADS");
		// Does nothing when no ad is loaded.
		if (HZInterstitialAd.IsAvailable ())
			HZInterstitialAd.Show();
	}

	public void ShowNow(){
		Show ();
	}

	public void ShowWithDelay(float delay){
		Debug.Log(adsWithDelay);
		GameObject delayedAds=Instantiate(adsWithDelay);
		delayedAds.GetComponent<AdsWithDelay> ().delay=delayedAds.GetComponent<AdsWithDelay> ().startDelay = delay;
	}

	private void Update(){
		// Unscaled time keeps counting while timeScale is 0; since t starts at 0, the first frame
		// already tries an ad.
		t -= Time.unscaledDeltaTime;
		if (t < 0){
			if (HZInterstitialAd.IsAvailable ())
				HZInterstitialAd.Show();
			// Reset even when no ad was shown, so a miss waits a full interval, 120 seconds by
			// default.
			t = updatetime;
		}

	}
 
}
