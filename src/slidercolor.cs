using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; it may act only as a marker component.
/// </summary>
public class slidercolor : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
