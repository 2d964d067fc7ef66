/*
 * When the player enters this trigger, destroys the object tagged Stations, instantiates a
 * replacement prefab and sets the static update flag for other scripts.
 */
using UnityEngine;

public class respawn : MonoBehaviour {
	public GameObject prefab;
	public GameObject stations;
	public static bool update;

	void Awake() {
		stations = GameObject.FindGameObjectWithTag ("Stations");
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.name == "PLAYER") {
			stations = GameObject.FindGameObjectWithTag ("Stations");
			Destroy(stations);
			GameObject.Instantiate (prefab);
			stations = GameObject.FindGameObjectWithTag ("Stations");
			update = true;
		}
	}
}
