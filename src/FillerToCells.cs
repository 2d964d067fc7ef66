/*
 * Each frame, cell i is lit once fillAmount reaches (i+0.5)/cells.Length, for example 0.375 for
 * cell 1 of 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillerToCells : MonoBehaviour {
	
	public Image filler;
	public Image[] cells;
	public Sprite cellOff;
	public Sprite cellOn;
	void Update (){

		for (int i = 0; i < cells.Length; i++) {
			cells [i].sprite = (filler.fillAmount < (0.5f + i) / cells.Length) ? cellOff : cellOn;
		}

	}
}
