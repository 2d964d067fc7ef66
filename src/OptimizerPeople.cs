/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class OptimizerPeople : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

}
