/*
 * Replaces each child marker that has an AI with a random passenger prefab, about one in ten from
 * the special set, then lets On and Off show or deactivate the spawned people.
 */
using UnityEngine;
using System.Linq;

public class PeopleSpawn : MonoBehaviour 
{
	public GameObject[] prefabs;
	public GameObject[] specialPrefabs;
	private const float chanceToSpawnSpecial = 0.1f;
	public AI[] peopleScr;
	Transform camTr;
	public bool firstStation;


	void Awake () 
	{
		var points= GetComponent<Transform>().Cast<Transform>().Where(tr => tr.GetComponent<AI>() != null).ToArray();
		foreach (var point in points) {
			GameObject inst;
			// A roll below 0.1 on Random.Range(0f, 1f) picks specialPrefabs.
			if(Random.Range(0f, 1f) < chanceToSpawnSpecial)
					inst = Instantiate(specialPrefabs[Random.Range(0, specialPrefabs.Length)], point.position, point.rotation, transform);
			else
					inst = Instantiate(prefabs[Random.Range(0, prefabs.Length)], point.position, point.rotation, transform);
			inst.transform.localScale = point.localScale;
			// Destroy only takes effect at the end of the frame, so the marker is disabled first
			// and GetComponentsInChildren in Start skips it.
			point.gameObject.SetActive(false); 
			Destroy(point.gameObject);
		}
	}
	void Start () {
		camTr = Camera.main.transform;
		peopleScr= GetComponentsInChildren<AI>();
		// Only the first station keeps its people active at the start.
		if(!firstStation)Off();
	}

	public void On()
	{
		for(int i=0; i<peopleScr.Length;i++){
			peopleScr[i].gameObject.SetActive(true);
		}
	}

	public void Off()
	{
		for(int i=0; i<peopleScr.Length;i++){
			peopleScr[i].DeActivate();
		}
	}
}
