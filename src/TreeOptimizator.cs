using UnityEngine;

public class TreeOptimizator : MonoBehaviour {
	public TreeOpti[] trees;
	Transform camTr;
	int timer;
	Vector2 vPosCamera;
	public float distDraw=300;

	void Start () {
		Renderer[] rends= GetComponentsInChildren<Renderer>();
		trees = new TreeOpti[rends.Length];
		// Positions are captured once here, so a tree that moves later is still judged by its
		// starting spot.
		for(int i=0; i<rends.Length;i++){
			trees[i]= new TreeOpti( rends[i], rends[i].transform.position);
		}
		camTr= Camera.main.transform;
	
	}

	/// <summary>
	/// Every 16th frame compares each stored ground position (x, z) with the camera's: renderers
	/// farther than distDraw are disabled and nearer ones enabled, and isDraw limits this to actual
	/// changes.
	/// </summary>
	void Update () {
		timer++;
		if(timer>15){
			timer=0;
			vPosCamera.x= camTr.position.x;
			vPosCamera.y= camTr.position.z;
			for(int i=0; i<trees.Length;i++){
				if(Distance(vPosCamera, trees[i].vPos)>distDraw){
					if(trees[i].isDraw){
						trees[i].rend.enabled=false;
						trees[i].isDraw=false;
					}
				}else
				{
					if(!trees[i].isDraw){
						trees[i].rend.enabled=true;
						trees[i].isDraw=true;
					}
				}
			}
		}
	}
		Vector2 vector= new Vector2(0,0);

		/// <summary>
		/// Distance on the ground plane, reusing the vector field; for example, (0, 0) to (3, 4)
		/// gives 5.
		/// </summary>
		public float Distance(Vector2 a, Vector2 b)
		{
		vector.x= a.x-b.x;
		vector.y= a.y-b.y;
			return (float)System.Math.Sqrt(vector.x * vector.x + vector.y*vector.y);


	}

	public class TreeOpti
	{
		public Renderer rend;
		public Vector2 vPos;
		public bool isDraw=true;
		public TreeOpti(Renderer r, Vector3 v ){
			rend=r;
			vPos.x=v.x;
			vPos.y=v.z;
		}
	}
}
