/*
 * Shows current as a fill from 0 to max, clamping current first, e.g. current 150 with max 100
 * becomes 100, a full bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgBar : MonoBehaviour {
	public int current = 100;
	public int max = 100;
	private float f;
	private Image img;
	
	void Awake () {
		img = GetComponent<Image>();
	}

	public void Upd () {
		if (current > max) {
			current = max;
		} else if (current < 0) {
			current = 0;
		}
		img.fillAmount = (float)current / max;
	}

	public void Set (int x) {
		current = x;
		Upd();
	}

	public void Add (int x) {
		current += x;
		Upd();
	}
}
