/*
 * On the first frame, plays the button sound and starts the fader's fade-in; once the fader
 * reports InEnd, loads "Screen2". Start makes sure one "Music_intro" object exists, creating it
 * from Resources if none is found.
 */
using UnityEngine;

public class Screen1: MonoBehaviour {
	public  AudioClip   Butt;
	public ScreenFader screenFader;
	public Camera GUICam;
	bool play=false;
	

	// Use this for initialization
	void Start () {
		GameObject music= GameObject.Find("Music_intro");
		if(music==null)
		{
			music= (GameObject) Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
			music.transform.position= Vector3.zero;
			music.name= "Music_intro";
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(play==false)
		{
			GetComponent<AudioSource>().PlayOneShot(Butt);
			play=true;
			screenFader.fadeState=ScreenFader.FadeState.In;
		}
		if(screenFader.fadeState==ScreenFader.FadeState.InEnd&&play==true)
		{
			Application.LoadLevel("Screen2");
			
		}
	}
}
