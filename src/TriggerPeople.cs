/*
 * Any trigger entry turns the linked station's people on or off, as set by on.
 */
using UnityEngine;

public class TriggerPeople : MonoBehaviour {

	public PeopleSpawn pS;
	public bool on=true;
	
	void OnTriggerEnter () {
		if (on){
			pS.On();
		}else
		{
			pS.Off();
		}
	}
}
