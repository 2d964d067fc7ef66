/*
 * Cycles a shared material's traffic light on fixed-step ticks: green at targTime1, gray/green
 * blinking in the last 200 ticks, and red at targTime2, when the counter resets.
 */
using UnityEngine;

public class SemaforManager : MonoBehaviour {

	public Material mat;
	public Texture red,green,gray;

	public int timer=0;
	public int targTime1=500,targTime2=1000;
	private int tickSignGreen;
	public bool isGreen=true;

	// Use this for initialization
	void Start () {
		// With targTime1 = 600, the light is red for ticks 0–599, green from 600, blinks from 1401
		// to 1599 and turns red again at 1600.
		targTime1 = Random.Range(500, 800);
		targTime2 = targTime1 + 1000;
	}
	
	void FixedUpdate () {
		if(timer==targTime1){
			mat.mainTexture=green;
			isGreen=true;
		}
		if(timer>targTime2-200&&timer<targTime2){
			tickSignGreen++;
			if(tickSignGreen<25)mat.mainTexture=gray;
			if(tickSignGreen>25)mat.mainTexture=green;
			if(tickSignGreen>50)tickSignGreen=0;
		}
		if(timer>=targTime2){
			mat.mainTexture=red;
			isGreen=false;
			timer=0;
			tickSignGreen=0;
		}
		timer++;
	}
}
