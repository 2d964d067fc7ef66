/*
 * Shows a Text label at full opacity whenever its content changes, then fades it out and clears it
 * once it stays unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHider : MonoBehaviour {

	private Text text;
	private string previous;

	private float lastTime = 0.0f;
	public float waitTime = 5.0f;
	public float fadeTime = 1.0f;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		if (text == null) {
			enabled = false;
			return;
		}

		previous = text.text;
		lastTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (text.text != previous) {
			lastTime = Time.time;
			previous = text.text;
			text.color = Color.white;
		} else {
			// With waitTime 5, alpha is 1 five seconds after the last change and reaches 0 one
			// second later.
			float alpha = 1.0f - Time.time + lastTime + waitTime;
			text.color = new Color(1.0f, 1.0f, 1.0f, alpha);

			if (alpha <= 0.0f) {
				text.text = string.Empty;
				// Matching previous to the cleared text keeps the clear from counting as a change.
				previous = string.Empty;
			}
		}
	}
}
