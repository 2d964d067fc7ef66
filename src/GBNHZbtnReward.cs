using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewarded video button. A click creates the GBNHZshowReward object, which calls EndLoading
/// once the video is shown or could not load.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour {
	public GameObject rewardPrefab;
	public Text text;
	public string loadingText = "Loading...";
	private string btnText;

	public void OnClick () {
		btnText = text.text;
		text.text = loadingText;
		GameObject reward = Instantiate(rewardPrefab);
		reward.GetComponent<GBNHZshowReward>().btn = gameObject;
	}

	public void EndLoading () {
		text.text = btnText;
	}
}
