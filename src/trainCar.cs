/*
 * Moves one train car along a waypoint path. For about a second after waking, it keeps the loading
 * splash shown; then LateStart builds the path, places the car (head car at a waypoint, other cars
 * at FirstTrain slots, bots at a random point) and aims waypoints at their successors. In
 * FixedUpdate, an engine car eases speedLerpN toward acceleration minus brake input, moves toward
 * the current waypoint and blends its rotation between waypoints, while other cars follow target
 * at a fixed gap. The player car's triggers set the direction, the map state and semaphore
 * penalties.
 */
using UnityEngine;

public class trainCar : MonoBehaviour 
{
	public GameObject target;    
	public Train trainScr;
	public bool engine;
	public bool MainEngine=false;
	bool oneshot;
	public float distanceMin;
	public GameObject Train; 
	int sempenalty=100;
	public AudioSource audiobrakes;
	public AudioSource audiost;
	int timesnd;
	bool sndbrk;
	bool playsndst;
    public float enginepower;
    public float acceleration;
    public float capacity;
	public float breaker;
    public float distance;
    public float progress;
    public GameObject[] trains;
    public bool bot;
    public int indexer = 0;
	public bool end;
	Transform myTr;
	SemaforManager semofManager;
	ControlAddon contrAddon;

	public float wantedangle;
	float timerToStart;
	/// <summary>
	/// Static, so all cars share one splash reference; each car keeps it shown until its own timer
	/// ends.
	/// </summary>
	static GameObject loadingSplash;
	void Awake()
	{
		// LateStart runs once this has counted down by Time.deltaTime, which is about 60 frames at
		// 60 fps.
		timerToStart = 1;
		loadingSplash = GameObject.Find("Canvas/LoadingSplash");
		if(loadingSplash!=null)
		{
			loadingSplash.SetActive(true);
			
		}
		
	}
	void Update()
	{
		if(timerToStart > 0)
		{
			// Under Unity's rules, a splash destroyed along with an earlier scene compares equal
			// to null, so it is looked up again.
			if(loadingSplash==null)
			{
				loadingSplash = GameObject.Find("Canvas/LoadingSplash");
			}
			if(loadingSplash!=null)
			{
				loadingSplash.SetActive(true);
				
			}
			timerToStart -= Time.deltaTime;
			// True only on the frame the timer crosses zero; after that, the outer check skips
			// this block.
			if(timerToStart <= 0)
			{
				LateStart();

				if(loadingSplash!=null)
					loadingSplash.SetActive(false);
				
			}
		}
	}
	
	void LateStart()
	{

		Debug.Log(indexer);



		if (bot != true)
		{
		// Index 0 is the group itself, so path drops it and is one shorter.
		path4train = GameObject.Find("WayPointGroup").GetComponentsInChildren<Transform>();
		path = new Transform[path4train.Length - 1];
		
		for (int i = 0; i < path4train.Length - 1; i++)
			path[i] = path4train[i+1].transform;
		tc=this;
		myTr = transform;
		
		if (MainEngine == true)
        {
			// Here i is the field, 1 by default, so the head car starts at the second waypoint.
			transform.position = path[i].position;
        }
		else 
			if(end != true){
				if (indexer > 1) {
				// Trailing cars take the FirstTrain slot that matches their indexer.
				transform.position = FirstTrain.instance.trainsPositions[indexer].position;
				transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
			}
			else {
				transform.position = FirstTrain.instance.trainsPositions[indexer].position;
				transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
			}
				}else{
				// The end car goes to the slot numbered by the selected train's vagoncount, while
				// its rotation comes from the indexer slot.
				transform.position = FirstTrain.instance.trainsPositions[Global.train[Global.TrainSelect].vagoncount].position;
				transform.rotation = FirstTrain.instance.trainsPositions[indexer].rotation;
				print(Global.train[Global.TrainSelect].vagoncount+" wagons to " + transform.position + FirstTrain.instance.trainsPositions[Global.train[Global.TrainSelect].vagoncount].position);
				
			}
		
		
		semofManager = GameObject.FindObjectOfType<SemaforManager>();
		contrAddon= GameObject.FindObjectOfType<ControlAddon>();
		
		
		// Resting level; FixedUpdate treats anything below -2.4 as stopped.
		speedLerpN = -2.5f;
		wantedangle= transform.eulerAngles.y;
		// The last waypoint faces the first, which closes the loop.
		path[path.Length-1].LookAt(path[0]);
		// After advancing i, the car faces the waypoint beyond it, wrapping around: with 10 points
		// and i = 9, it looks at path[0].
		i++;
		if (i + 1 < path.Length)
			transform.LookAt(path[i+1]);
		else
			transform.LookAt(path[i + 1 - path.Length]);
		Train.transform.position = transform.position;
		Train.transform.rotation = transform.rotation;
		if (!end) {
			// Only the model at Global.TrainSelect stays active; end cars leave their models
			// untouched.
			for (int i=0; i<trains.Length; i++) {
				if (i == Global.TrainSelect) {
					trains [i].SetActive (true);
				} else
					trains [i].SetActive (false);
			}
		}
	}else{
		// bot == true
		path4train = GameObject.Find("WayPointGroupBot").GetComponentsInChildren<Transform>();
		path = new Transform[path4train.Length - 1];

		for (int i = 0; i < path4train.Length - 1; i++)
			path[i] = path4train[i+1].transform;
		// The start index falls in the middle 80% of the path; for example, 100 points give 10 to
		// 89.
		int random = UnityEngine.Random.Range((int)(path.Length*0.1f), (int)(path.Length*0.9f)); 
		tc=this;
		myTr = transform;
		
		transform.position = path[random].position;
		// Setting the field lets FixedUpdate continue from the spawn point.
		this.i = random;
		wantedangle= transform.eulerAngles.y;

		transform.LookAt (path [random]);
		Train.transform.position = transform.position;
		Train.transform.rotation = transform.rotation;
	}
		// Each waypoint except the last faces the next one; FixedUpdate blends between these
		// rotations.
		for (int i = 0; i < path.Length - 1; i++) {
			path [i].LookAt (path [i + 1]);
		}
		prevPosition = transform.position;
		prevRotation = transform.rotation;
		// pointsDistance is the span the engine divides by for rotation progress; an index past
		// the end uses path[0].
		if(i < path.Length)
			pointsDistance = (transform.position - path [i].position).magnitude;
		else
			pointsDistance = (transform.position - path [0].position).magnitude;
		
	}

	
	
	
	public float smoothRot=2f; 
	public float speedLerpN= -2.5f;
	public float timeLerp= 0.2f;
	public float rotCorrector=1;
	public int i = 1;
	public Transform[] path;
	Component[] path4train;
	Quaternion prevRotation ;
	Vector3 prevPosition;
	float pointsDistance;
	public float trainDistCorrector=3;
	/// <summary>
	/// Every car writes itself here in LateStart, so this holds whichever car started last.
	/// </summary>
	static trainCar tc;
    void FixedUpdate() 
    {
		if (Control.Instance.Pause != true){
			if(engine==true)
			{
				timesnd--;

				 // At or beyond the second-to-last index, the engine jumps straight back to
				 // waypoint 1.
				 if(i>=path.Length-1)				
				{i=1;}
				else
				{  
					distance = (path[i].position - transform.position).magnitude;

					// Within 0.1 units, the car takes the next waypoint and records its pose and
					// the new span, so progress starts at 1.
					if(distance < 0.1f)
					{
						i++;
						
						prevPosition = transform.position;
						prevRotation = transform.rotation;
						pointsDistance = (prevPosition - path [i].position).magnitude;
						distance = (path[i].position - transform.position).magnitude;
					}

					// Progress 1 keeps the pose from the last waypoint reached and 0 gives
					// path[i]'s rotation; for example, 3 of 12 units left gives 0.25.
					progress = Mathf.Clamp01(distance / pointsDistance);
					
					transform.rotation = Quaternion.Slerp(path [i].rotation, prevRotation, progress);
				}
			// While braking, Control.control.breaker replaces 0.2 as the smoothing rate.
			if(Control.Butt_stop==true){timeLerp=Control.control.breaker;}else{timeLerp=0.2f;}

			// With f = -2.5, speedLerpN = -2.0 and timeLerp = 0.2, the lerp moves speedLerpN by
			// 0.5 * 0.002 = 0.001 per step.
			float f=Control.control.accelerationT-Control.control.breakeT;

			speedLerpN=Mathf.Lerp(speedLerpN,f,0.01f*timeLerp);
			// Snaps to full rest once close, since the lerp on its own only approaches -2.5.
			if (speedLerpN< -2.48f && f< -2.4f ) {
				speedLerpN= -2.5f;
			}
				
			// The head car widens the camera's field of view toward 100 while f is positive and
			// narrows it toward 60 while f is negative.
			if(MainEngine==true)
			{
				if(Control.control.cam.fieldOfView >60 && f<0)
				{
					Control.control.cam.fieldOfView =Mathf.Lerp(Control.control.cam.fieldOfView, Control.control.cam.fieldOfView-Mathf.Pow(Control.control.accelerationT,2), Time.deltaTime);
				}
						
				if(Control.control.cam.fieldOfView<100 && f>0)
					{
					Control.control.cam.fieldOfView =Mathf.Lerp(Control.control.cam.fieldOfView, Control.control.cam.fieldOfView+Mathf.Pow(Control.control.accelerationT/2,2), Time.deltaTime*6);
                }
            }

            Train.transform.position = target.transform.position;
				
			// The brake sound needs sndbrk set, timesnd below 0 and a nearly stopped car; after
			// playing, it blocks itself for 1000 steps and arms the start sound.
			if(speedLerpN> Control.control.accelerationT &&bot==false&& speedLerpN< -2.3f && sndbrk){if(timesnd<0){Debug.Log("break");audiobrakes.Play(); timesnd = 1000;sndbrk=false;playsndst=true;}}

			// The start sound plays once the car moves again, then re-arms the brake sound.
			if(bot==false && speedLerpN < Control.control.accelerationT && playsndst && speedLerpN> -2.3f){ sndbrk=true;audiost.Play();playsndst=false;}
				// Below -2.4 the car counts as stopped and is not moved.
				if(speedLerpN>-2.4f){
				// Step per fixed update is enginepower * (speedLerpN + 2.5) * 0.1; for example,
				// power 1 at -0.5 moves 0.2 units.
				transform.position = Vector3.MoveTowards(transform.position, path[i].position, Control.control.enginepower*(speedLerpN+2.5f)*0.1f);
				
				
				Train.transform.localPosition =myTr.transform.localPosition;
				Train.transform.localRotation=myTr.transform.localRotation;
				}

			}
			else 
			{

				// Follower cars: b is the previous waypoint, wrapping to the last one when i is 0.
				int b = i-1;
				if(i==0){
					b=path.Length-1;
				}
				distance = (transform.position - path[i].position).magnitude;
				// Progress is the remaining distance over the segment length, so rotation blends
				// from path[i] back toward path[b].
				progress = Mathf.Clamp01(distance / (path[b].position - path[i].position).magnitude );
				transform.rotation = Quaternion.Slerp(path[i].rotation,path[b].rotation, progress);

				// Advances within 1 unit, looser than the engine's 0.1, wrapping to 0 past the last.
				if(distance < 1f  ){
					i = (i + 1) % path.Length;
					
					
				}
				// Followers sit trainDistCorrector units behind target along their own forward
				// axis.
				myTr.position= target.transform.position - myTr.TransformDirection( Vector3.forward*trainDistCorrector);
			} 
		}
    }
	
    void OnTriggerEnter(Collider other)
    {
		// Only the car named "PLAYER" reacts; the other collider's name or tag picks the action.
		if (gameObject.name == "PLAYER")
		{

			if (other.name == "MapInvertBack")
			{
				Control.forward = false;
				MapStation mS= GameObject.FindObjectOfType<MapStation>();
				if(mS)mS.Back();
            }
            if (other.name == "BOOLL")
			{
				Debug.Log(other.tag);
				// BOOLL and BOOLR set Global.right in opposite ways, and Global.reverse swaps each
				// result.
				if(Global.reverse==false)
				{Global.right=false;
					Debug.Log("Лево и едем Вперед");}else
				{Global.right=true;
					Debug.Log("Лево и едем Назад");}
			}
			if (other.name == "BOOLR")
			{
				Debug.Log(other.tag);
				if(Global.reverse==false)
				{Global.right=true;
					Debug.Log("Right и едем Вперед");}else
				{Global.right=false;
					Debug.Log("Right и едем Назад");}
			}
			if (other.name == "MapInvertForw")
			{
				Control.forward = true;
				MapStation mS= GameObject.FindObjectOfType<MapStation>();
				if(mS)mS.Forw();
			}

			if (other.name == "SemaforPref")
			{
				Control.Instance.SemaforAtt.enabled = false;
				// Passing the semaphore hides its warning and costs sempenalty points if the light
				// is not green.
				if (semofManager.isGreen == false)
				{
					Control.AddScore(-1 * sempenalty);
					Control.control.scoreTextpenalty.text = ("semafor" + '\n' + "penalty");
				}
			}
			if (other.tag == "SemaforAtt")
			{
				// Starting from 0, the first SemaforAtt entry shows the warning and the second
				// resets the count without hiding it.
				Control.Instance.semCount++;
				if (Control.Instance.semCount > 1)
				{
					Control.Instance.semCount = 0;
				}
				else
					if (Control.Instance.semCount == 1)
				{
					Control.Instance.SemaforAtt.enabled = true;
				}
			}


		}
    }
}
