using UnityEngine;
using Heyzap;

/// <summary>
/// Fetches a rewarded video on creation, shows it if it loads in time, then destroys itself.
/// </summary>
public class GBNHZshowReward : MonoBehaviour
{
	public GameObject btn;
	public int rewardType;
	private bool isPause;
	private float t;
	private bool showOnEnable=true;
	private float loadtime = 3.5f;
	private float updatetime = 10000f;

	private void Awake(){
		loadtime = 3.5f;
		updatetime = 10000f;
		ShowReward ();
	}

	private void GetReward(){
		// Only type 0 grants a reward; other values do nothing.
		if (rewardType == 0) {
			TrainSelect.Instance.Reward ();
			LANRIDORFlurry.Instance.pSetEventStr("Gold Earned Shop");
		}else if(rewardType==1){

		}
	}
	private void Start(){
		 
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			// 'show' event is invoked after an ad is displayed.
			if ( adState.Equals("show") )
			{
				// Use this to pause your game.
				PauseOn();
			}
			// 'hide' event is invoked after an ad is removed from the screen.
			if( adState.Equals("hide") )
			{
				// Use this to unpause your game.
				PauseOff();
			}
			// 'incentivized_result_complete' event is invoked when the video was watched to the end;
			// only then is gold granted.
			if( adState.Equals("incentivized_result_complete") )
			{
				GetReward();
			}
			// 'click' event is invoked when the user clicks on the ad.
			if( adState.Equals("click") )
			{
			}
			// 'failed' event is invoked when an ad fails to be shown. This can
			// happen if the user's connection fails while the SDK is downloading
			// any remaining resources, or if a video file is corrupted or missing.
			if( adState.Equals("failed") )
			{
			}
			// 'available' event is invoked when the SDK has finished loading an ad's
			// assets and is ready to be shown.
			if( adState.Equals("available") )
			{
			}
			// 'fetch_failed' event is invoked when the SDK could not download an ad,
			//  most likely due to the user not being connected to the Internet.
			if( adState.Equals("fetch_failed") )
			{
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
		HZIncentivizedAd.SetDisplayListener(listener);
	}
	
	private void PauseOn(){
		// Checked before zeroing time so a paused game stays paused after the video.
		if(Time.timeScale == 0)
			isPause = true;
		Time.timeScale = 0;
		AudioListener.volume = 0f;
	}
	
	private void PauseOff(){
		Time.timeScale = 1;
		if (isPause) {
			Time.timeScale = 0;
			isPause = false;
		}
		AudioListener.volume = 1f;
	}
	
	public void ShowReward(){
		t = loadtime;
		HZIncentivizedAd.Fetch ();
	}
	
	private void Update(){
		// Fetch sets t to 3.5, so availability is polled from 1.5 seconds on (t below 2), and at
		// 3.5 seconds the button stops loading and the object is removed.
		t -= Time.unscaledDeltaTime;
		if (t < 2){
			if (t < 0){
				btn.GetComponent<GBNHZbtnReward>().EndLoading();
				Destroy(gameObject);
			}
			if (HZIncentivizedAd.IsAvailable ()){
				t=updatetime;
				HZIncentivizedAd.Show();
				btn.GetComponent<GBNHZbtnReward>().EndLoading();
				Destroy(gameObject);
			}
		}
	}
	
}
