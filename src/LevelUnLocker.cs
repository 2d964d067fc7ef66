using UnityEngine;
using System.Collections;

public class LevelUnLocker : MonoBehaviour {
	int timer;
	bool startTimer=false;
	string loadLevelNext=string.Empty;


	/// <summary>
	/// Raises "LS" to the unlock index for the loaded scene and Global.reverse, never lowering it;
	/// any other scene keeps the stored value. Then starts the countdown read by Update.
	/// </summary>
	public void LevelUnLock(){


		string levelname= Application.loadedLevelName;
		int first= PlayerPrefs.GetInt("LS");
		if(levelname=="Game1")
		{if(Global.reverse==false){first=1;}else
			if(Global.reverse==true){first=4;}
		}
		if(levelname=="Game2")
		{if(Global.reverse==false){first=2;}else
			if(Global.reverse==true){first=5;}
		}
		if(levelname=="Game3")
		{if(Global.reverse==false){first=3;}else
			if(Global.reverse==true){first=6;}
		}
		if(levelname=="Game4")
		{if(Global.reverse==false){first=7;}else
			if(Global.reverse==true){first=8;}
		}
		if(levelname=="Game5")
		{if(Global.reverse==false){first=9;}else
			if(Global.reverse==true){first=10;}
		}
		PlayerPrefs.SetInt("LS",Mathf.Max(first,PlayerPrefs.GetInt("LS")));
		startTimer=true;

	
	}

	IEnumerator NextLevel(){
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("Menu3");
	}
	
	private void Update() {
		if(startTimer==true){
			timer++;
		}
		// Counts frames, not seconds: 120 frames after unlocking, time scale returns to 1 and
		// "Menu3" loads.
		if(timer>=120)
		{Time.timeScale=1;
			Application.LoadLevel("Menu3");
			}
	}

}
