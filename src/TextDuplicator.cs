/*
 * Each frame copies the text and enabled state of every Text under from onto the Text at the same
 * index under this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDuplicator : MonoBehaviour {

	public GameObject from;
	public Text[] fromTexts;
	public Text[] to;

	void Start () {
		to = GetComponentsInChildren<Text>();
		if(to == null)
		{
			enabled = false;
		}
		fromTexts = from.GetComponentsInChildren<Text>();
	}
	void Update () {
		for(int i = 0; i < fromTexts.Length; i++)
		{
			if(fromTexts[i].enabled)
			{
				to[i].enabled = true;
				to[i].text = fromTexts[i].text;
			}else
			{
				to[i].enabled = false;
			}
		}
	}
}
