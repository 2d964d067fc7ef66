/*
 * Counts life down by frame time and destroys its game object once it falls below zero.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
	public float life = 1;

	void Update() {
		life -= Time.deltaTime;
		if (life < 0)
			Destroy (gameObject);
	}

}
