/*
 * Trigger that toggles a speed limit: the first player pass picks a random limit, shows its text
 * and sprite and starts a countdown; the next pass hides them, restores speedmax to 300 and resets
 * time to 10. While active, the sprite blinks once time drops below 5, and below 0 the limit is
 * applied to the train each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class cupofspeed : MonoBehaviour {
	public float[] speedmax;
	public float time;
	public Image engine;
	public bool first;
	public Train train;
	public bool go;
	public Sprite[] limitimage;
	private int random;
	private float tick;


	void Start () {
		first = true;
		train = (Train)FindObjectOfType(typeof(Train));
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name == "PLAYER") {
			if (first) {
				// Index 0 is never drawn; speedmax needs at least as many entries as limitimage.
				random = UnityEngine.Random.Range (1, limitimage.Length);
				Debug.Log ("speedlimitON");

				Control.Instance.SpeedLimit.enabled = true;
		
				Control.Instance.SpeedLimit.text = "Speed limit: " + '\n' + speedmax [random] + " km/h";
				engine.sprite = limitimage [random];
				engine.enabled = true;
				first = false;
				go = true;
			} else
			{
				Control.Instance.SpeedLimit.enabled = false;
				Debug.Log ("speedlimitOFF");
				engine.enabled = false;
				first = true;
				train.speedmax = 300;
				time = 10;
				go = false;
		
			}
		}
		}
	// Update is called once per frame
	void Update () {
		if (go) {
			time -= Time.deltaTime;
			if (time < 5) {
				tick += Time.deltaTime;
				// Blinks on a 2-second cycle: shown for the first second, hidden from 1.5 onward.
				if (tick < 1) {
					engine.enabled = true;
				}
				if (tick > 1.5) {
					engine.enabled = false;
				}
				if (tick > 2) {
					tick = 0;
				}
			}
			if (time < 0) {
				train.speedmax = speedmax[random];
			}
		}
	}
}
