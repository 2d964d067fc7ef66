/*
 * Rolls 0 to 99 once and activates at most one of the first five pumpkins, each with a 5% chance,
 * leaving none active 75% of the time.
 */
using UnityEngine;

public class PumpkinModule : MonoBehaviour {

    public GameObject[] pumpkins;
	void Awake () {

        int rand = Random.Range(0, 100);
        if (rand < 5)
            pumpkins[0].SetActive(true);
        else if (rand < 10)
            pumpkins[1].SetActive(true);
        else if (rand < 15)
            pumpkins[2].SetActive(true);
        else if (rand < 20)
            pumpkins[3].SetActive(true);
        else if (rand < 25)
            pumpkins[4].SetActive(true);

    }
	
}
