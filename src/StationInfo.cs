/*
 * Returns the station name, with nameSt2 added on a second line when it is not empty.
 */
using UnityEngine;

public class StationInfo : MonoBehaviour {
	
	public string nameStation;
	public string nameSt2;

	public string GetName(){
		
		if(nameSt2 != string.Empty)
			return nameStation + "\n" + nameSt2;
		return nameStation;
	}
	
}
