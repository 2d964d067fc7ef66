/*
 * One carriage row in the shop: OnClick spends the saved score on the next level, then recomputes
 * price and shown value and stores the level per carriage and train.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainList : MonoBehaviour
{
	public Text Col;
	public Text Cost;
	public float cost;
	public int lvl;
	public int index;
	public GameObject Buybtn;

	public void Load()
	{

	}

	public void OnClick()
	{   
		// The cost is taken off the saved score, which is then shown and saved back.
		if (PlayerPrefs.GetInt("Score", 0) >= cost)         
		{
			lvl = lvl + 1;
			TrainSelect.Instance.scoreadd = PlayerPrefs.GetInt("Score", 0) - (int)cost;
			// Price grows 25 per level: reaching level 2 makes the next cost 100 and shows 11.
			cost = 50 + 25 * lvl;
			TrainSelect.Instance.Score.text = TrainSelect.Instance.scoreadd.ToString();
			PlayerPrefs.SetInt("Score", TrainSelect.Instance.scoreadd);
			PlayerPrefs.SetInt("Trainlist" + index + Global.TrainSelect, lvl);
			Col.text = (5 + 3 *lvl).ToString();
			Cost.text = cost.ToString();
			if (lvl >= 5)
			{
				Buybtn.SetActive(false);
			}
		}
	}
}
