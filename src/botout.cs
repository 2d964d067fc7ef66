/*
 * Walks a bot by NavMeshAgent to a random object tagged botout, choosing again every 1000 frames
 * while the train's speed stays below 2. Its animator switch follows the stay flag. The bot is
 * destroyed once the train reaches speed 2 or when it touches a botout trigger. At least one
 * botout-tagged object must exist for Start to pick a target.
 */
using UnityEngine;

public class botout : MonoBehaviour {
	private NavMeshAgent agent;
	private Animator animator;
	private bool stay;
	private GameObject[] Wp;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		Wp = GameObject.FindGameObjectsWithTag ("botout");
		agent.SetDestination( Wp[Random.Range(0, Wp.Length)].transform.position);
		animator = GetComponent<Animator> ();
		agent.speed = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Train.Instance.speed < 2) {
			// True once per 1000 frames, e.g. on frames 1 and 1001.
			if (Time.frameCount % 1000 == 1) {
				agent.SetDestination (Wp [Random.Range (0, Wp.Length)].transform.position);
			}
			if (!stay) {
				animator.speed = 0.7f;
				animator.SetInteger ("switch", 1);
			} else {
				animator.speed = 1.0f;
				animator.SetInteger ("switch", 0);
		
			}
		} else 
		{
			Destroy (gameObject);
		}
			
	}
	void OnTriggerEnter(Collider other) {
		if (other.tag == "botout") {
			stay = true;
			Destroy (gameObject); 
		}
	}
}	
