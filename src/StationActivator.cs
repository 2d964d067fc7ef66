/*
 * Finds the object named "PLAYER" at start. When a collider with that name enters the trigger, it
 * activates the station and sets the station flag that ControlAddon uses to track minimum speed.
 */
using UnityEngine;

public class StationActivator : MonoBehaviour {
    public GameObject trainStart;
    public GameObject CurrentStation;


    void Start () {
        trainStart = GameObject.Find("PLAYER");
	}
	
   void OnTriggerEnter(Collider other)
    {
        if (other.name == trainStart.name)
        {
            CurrentStation.SetActive(true);
            Control.Stantion = true;
        }
    }
}
