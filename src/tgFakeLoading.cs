/*
 * Restores normal time scale, then loads MainMenu once fakeLoadingTime seconds have passed.
 */
using UnityEngine;

public class tgFakeLoading : MonoBehaviour {
	public float fakeLoadingTime;
	public float timer;
	
	void Awake () {
		Time.timeScale = 1.0f;
		timer = 0;
	}

	void Update () {
		timer += Time.deltaTime;
		if (timer > fakeLoadingTime) {
			Application.LoadLevel("MainMenu");
		}
	}
}
