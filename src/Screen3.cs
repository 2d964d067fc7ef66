/*
 * On start, removes any "Music_play" object and makes sure a "Music_intro" object exists, loading
 * it from Resources if needed.
 */
using UnityEngine;

public class Screen3 : MonoBehaviour {
	public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;	
	bool back=false;
	bool ok=false;
	
	// Use this for initialization
	void Start () {
		GameObject music= GameObject.Find("Music_play");
		if(music!=null)
		{
			 Destroy(music);
		}
		music= GameObject.Find("Music_intro");
		if(music==null)
		{
			music= (GameObject) Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
			music.transform.position= Vector3.zero;
			music.name= "Music_intro";
			
		}
	
		
	}
}
