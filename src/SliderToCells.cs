/*
 * Each frame, shows as many cells as the slider's truncated maximum and lights the cells below its
 * truncated value, so a value of 2.7 lights cells 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderToCells : MonoBehaviour {

    public Slider slider;
    public Image[] cells;
    public Sprite cellOff;
    public Sprite cellOn;
	
	void Update () {

        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].gameObject.SetActive((int)slider.maxValue > i);
            if ((int)slider.value > i)
                cells[i].sprite = cellOn;
            else
                cells[i].sprite = cellOff;
        }
	}
}
