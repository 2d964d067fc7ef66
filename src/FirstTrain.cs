using UnityEngine;

public class FirstTrain : MonoBehaviour {

	public static FirstTrain instance;
	public Transform[] trainsPositions;
	// Use this for initialization
	void Awake () {
		instance = this;
		// Element 0 is TrainsPosGroup itself, since GetComponentsInChildren includes the parent's
		// own Transform.
		trainsPositions = transform.Find ("TrainsPosGroup").GetComponentsInChildren<Transform> ();	
	}
	
	// Update is called once per frame
	void Update () {
	}

}
