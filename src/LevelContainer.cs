/*
 * Opens levels 0 through the saved "LS" index: each shows its number, gets the unlock sprite and
 * hides its buy button, and the next level's buy button is shown.
 */
using UnityEngine;

public class LevelContainer : MonoBehaviour {
	public TextMesh[] textLevels;
	public Sprite spriteUnLock;
	public GameObject[] buttonbuy;

	// Use this for initialization
	void Start () {

		StartC();
	
	}

	public void StartC(){
				
				int i=PlayerPrefs.GetInt("LS",0);
				for (int j = 0; j <= i; j++) 
				{
						
						textLevels[j].text=(j+1).ToString();
						textLevels[j].transform.parent.GetComponent<SpriteRenderer>().sprite=spriteUnLock;
						buttonbuy[j].SetActive(false);
					
				}
				// With "LS" = 2 this shows buttonbuy[3], so buttonbuy needs at least LS + 2
				// entries.
				buttonbuy[i+1].SetActive(true);
	}
	
	public bool GetLockLevel(int i) 
	{
		



		Debug.Log("Тыкнули:"+i);
		Debug.Log("Статус:"+PlayerPrefs.GetInt("LS",0));
		
		
		
		// A level is open when its index is at most "LS".
		if (i>PlayerPrefs.GetInt("LS",0)){
			return false;
			
		}
		else
		{return true;}
	
	}

	
}
