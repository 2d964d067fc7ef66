/*
 * When the player enters while a station is active, it hides the station, clears the spawn and
 * station flags, and closes the doors. Clearing the flag makes ControlAddon judge the recorded
 * stop on its next frame.
 */
using UnityEngine;

public class StationDeactivator : MonoBehaviour
{
    private GameObject trainStart;
    public GameObject CurrentStation;

    void Start()
    {
        trainStart = FindObjectOfType<enddistance>().gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PLAYER" && Control.Stantion == true)
        {
            CurrentStation.SetActive(false);
            Control.Instance.spawnp = false;
            Control.Stantion = false;
            Control.Instance.CloseDoor();
            Time.timeScale = 1.0f;
        }
    }
}
