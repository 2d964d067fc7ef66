/*
 * Holds per-point editor data: a start flag, a current index and two object references.
 */
using UnityEngine;

public class PointEdit : MonoBehaviour {
	
	public bool start;
	public int currIndex;
	public GameObject point, pointParent;
}
