/*
 * Shows or hides every object with the given tag by its squared distance from this transform.
 * Start checks all of them once, and while on is set, Update rechecks one object per frame in
 * turn. A full pass over n objects therefore takes n frames.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
	public bool on = false;
	private int x = 0;
	private GameObject[] g;
	Transform[] trg;
	Vector3 vdist;
	/// <summary>
	/// This is a squared distance, so the default 1600 means 40 units. At exactly that distance an
	/// active object is hidden and an inactive one is shown.
	/// </summary>
	public float sqrDist = 1600;
	public int steps = 30;
    public string gtag;
	Transform tr;

	void Start()
	{
		tr=transform;
		g = GameObject.FindGameObjectsWithTag(gtag);
		trg = new Transform[g.Length];
		for (int i = 0; i < g.Length; i++)
		{
			trg[i] = g[i].transform;
			if(g[i]!=null)
			{
				vdist = trg[i].position - tr.position;
				if(g[i].activeSelf)
				{
					if(vdist.sqrMagnitude >= sqrDist) {g[i].SetActive(false);}
				}
				else
				{
					if(vdist.sqrMagnitude <= sqrDist) {g[i].SetActive(true);}
				}
			}
		}
		Debug.Log ("<color=red>LOD OBJS = " + g.Length+"</color>");
	}
	
	void Update () {
		if (on) {
			x++;
			if(x>=g.Length) {
				x=0;
			}
			if(x<g.Length && g[x]!=null)
			{
				vdist = trg[x].position - tr.position;
				if(g[x].activeSelf)
				{
					if(vdist.sqrMagnitude >= sqrDist) {g[x].SetActive(false);}
				}
				else
				{
					if(vdist.sqrMagnitude <= sqrDist) {g[x].SetActive(true);}
				}
			}
		}
	}
}
