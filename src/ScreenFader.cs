using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade. While In, the image fades to opaque and the state then becomes InEnd; in
/// the other states the image is left as it is.
/// </summary>
public class ScreenFader : MonoBehaviour {

	public enum FadeState { In, InEnd, Pausa }

	public FadeState fadeState;
	public Image fadeImage;
	public float fadeSpeed = 1.0f;

	void Update () {
		if (fadeState == FadeState.In) {
			Color c = fadeImage.color;
			c.a = Mathf.Clamp01(c.a + fadeSpeed * Time.deltaTime);
			fadeImage.color = c;
			if (c.a >= 1.0f)
				fadeState = FadeState.InEnd;
		}
	}
}
