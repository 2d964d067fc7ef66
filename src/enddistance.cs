/*
 * Component class with no members or behaviour at all.
 */
using UnityEngine;

public class enddistance : MonoBehaviour {
}
