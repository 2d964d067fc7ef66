/*
 * Component with empty Start and Update, so it does nothing.
 */
using UnityEngine;

public class distance : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}

}
