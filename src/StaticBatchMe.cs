/*
 * Combines this object's static child meshes into batches once, when it wakes.
 */
using UnityEngine;

public class StaticBatchMe : MonoBehaviour {

	void Awake()
	{
		StaticBatchingUtility.Combine(this.gameObject);
	}
}
