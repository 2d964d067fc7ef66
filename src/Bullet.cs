/*
 * Once its y falls below 27, the bullet spawns prefab 5 units above itself and is destroyed;
 * hitting an "EnemyShip" object only destroys it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public GameObject prefab;
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < 27) {
			Instantiate (prefab, this.transform.position + Vector3.up * 5, Quaternion.identity);
			Destroy (this.gameObject);
		}
	
	}
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "EnemyShip") {
			Destroy (this.gameObject);
		}
	}
}
