/*
 * Instantiates the assigned prefab once when this component awakes.
 */
using UnityEngine;

public class initiate : MonoBehaviour {
	public GameObject prefab;

	void Awake() {
	    GameObject.Instantiate (prefab);
	}
}
