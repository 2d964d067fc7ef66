/*
 * On Start, deactivates every non-null object in cheats.
 */
using UnityEngine;

public class CheatActivator : MonoBehaviour {
	public GameObject[] cheats;
	// Use this for initialization
	void Start () {
		for (int i=0; i < cheats.Length; i++)
        {
			if (cheats[i] != null)
				cheats[i].SetActive(false);
        }
	}

}
