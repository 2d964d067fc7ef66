using UnityEngine;

public class MyButtomEvents : MonoBehaviour {

	public GameObject Score;
	int scoreadd;
	LevelContainer lC;
	TrainSelect tr;
	public GameObject GUI1, GUI2;
	public GameObject loading;
	


	// Use this for initialization
	void Start () {
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// Shows the saved "Score", or 0 if it was never saved.
		scoreadd=PlayerPrefs.GetInt("Score",0);
		Score.GetComponent<TextMesh>().text=scoreadd.ToString();
	lC= GameObject.FindObjectOfType<LevelContainer>();
	tr= GameObject.FindObjectOfType<TrainSelect>();
	
	
	}
	
	public void buyUP(int i)
	{
		tr.buyUP(i);
	}
	
	/// <summary>
	/// nameIn is the tapped level's index; an open level shows loading and becomes mission index + 1.
	/// </summary>
	public void EventDown(string nameIn){
		int i=int.Parse(nameIn);
		if(lC.GetLockLevel(i))
		{
			loading.SetActive(true);
			Screen2.mission=i+1;
		}
	}

}
