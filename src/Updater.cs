/*
 * Keeps station filled with all objects tagged "Station", refreshing it whenever respawn.update is
 * set and then clearing that flag.
 */
using UnityEngine;

public class Updater : MonoBehaviour {
	
	int i=0;
	public GameObject[] station;
	public GameObject train;
	public GameObject[] trainbot;

    void Start()
    {
        station = GameObject.FindGameObjectsWithTag("Station");
    }

	void Update () {
		if (respawn.update==true)
		{
            station = GameObject.FindGameObjectsWithTag("Station");
			respawn.update=false;
		}
		
	}
}
