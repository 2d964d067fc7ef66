/*
 * Turns the halo on when the in-cabin panel becomes active and off when the out-of-cabin panel
 * does. The toggle makes each side react only to a switch rather than every frame.
 */
using UnityEngine;

public class LightsCabinCheck : MonoBehaviour
{
    public GameObject haloObject;
    public GameObject inCabinPanel;
    public GameObject outCabinPanel;
    Behaviour halo;
    
	void Start()
	{
		halo = (Behaviour)haloObject.GetComponent("Halo");
	}
	
    bool inCabinToggle = false;

    void LateUpdate()
    {
        if (inCabinToggle)
        {
            if (outCabinPanel.activeSelf)
            {
                halo.enabled = false;
                inCabinToggle = false;
            }
        }
        else
        {
            if (inCabinPanel.activeSelf)
            {
                halo.enabled = true;
                inCabinToggle = true;
            }
        }
    }
}
