using UnityEngine;

/// <summary>
/// The cabin's line map, one object for each direction of travel.
/// </summary>
public class MapStation : MonoBehaviour {
	public GameObject mapBack;
	public GameObject mapForw;

	public void Back () {
		mapBack.SetActive(true);
		mapForw.SetActive(false);
	}

	public void Forw () {
		mapBack.SetActive(false);
		mapForw.SetActive(true);
	}
}
