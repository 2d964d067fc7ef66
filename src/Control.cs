/*
 * Runs the train driving screen: it reads the throttle and brake sliders, moves the applied values
 * toward their targets each physics tick, and handles doors, station stops, cameras, score,
 * passenger count and the pause, replay and quit buttons. Start loads the upgrade values and the
 * saved score from PlayerPrefs, and Update checks the static Stantion flag every frame. That flag
 * sends control into StationActive while the train is at a station and into DeactivateStation once
 * after it leaves. Static members (score, Butt_door, Stantion, the popup timers) are shared
 * through the control reference set in Awake, so the static methods need Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control : MonoBehaviour {

    public AudioClip sound_door;
    public AudioClip Butt;
    public AudioClip ad;
    public AudioClip ad1;
    public AudioClip Toot;
    public AudioClip doorclose;

    public Camera GUICam;

    public bool Pause;
    bool Quit;

    public ScreenFader screenFader;
    public GameObject resume;
    public GameObject replay;
    public GameObject quit;

    /// <summary>
    /// Never set to true in the code shown; only Start writes it.
    /// </summary>
    bool Butt_acceleration;
    public float acceleration;
    /// <summary>
    /// The applied throttle that FixedUpdate moves toward acceleration; accelerationT and breakeT
    /// trail their slider targets acceleration and breake.
    /// </summary>
    public float accelerationT;
    public float breake;
    public float breakeT;
    public GameObject Icon_acceleration;

    public GameObject Cabin;
    public GameObject cabinOut;
    public GameObject spriteLevelCompl;
    public GameObject TrainObj;

    public Camera cam;

    /// <summary>
    /// True while the throttle sits at or below -2.5; it doubles the step size in FixedUpdate.
    /// </summary>
    public static bool Butt_stop;
    /// <summary>
    /// Camera slot index: outside the station 1 means cabin view and 0 means outside view, and at a
    /// station it indexes camST and cycles 0..2.
    /// </summary>
    public int camN;
    public Text scoreText;
    public Text Speed;

    public static int score;
    public static bool Butt_door;
    public static bool Stantion;

    public Image openDoor;
    public GameObject opedDoorsInCabin;
    public GameObject closeDoorsInCabin;

    public static Control control;
    float trainengine;
    float trainbrakes;
    AudioSource snd;
    public AudioSource snd1;

    public Sprite sprite_open;
    public Sprite sprite_close;

    public GameObject center;
    public Animator[] traindoor;
    public float distance;
    public GameObject dist;
    public GameObject[] camST;
    bool playsnd = false;
    public bool doorb;
    public GameObject[] spawn;
    public bool spawnp;
    /// <summary>
    /// Picks which station camera tag StationActive searches: "camst" when true, "camstback"
    /// otherwise.
    /// </summary>
    public static bool forward;
    /// <summary>
    /// Makes the arrival setup in StationActive run once per stop; DeactivateStation clears it.
    /// </summary>
    public bool oneshot;

    public Text scoreTextpenalty;
    public Text scoreTextadd;

    public Text Capacity;
    public Text CapacityChange;

    public Text SemaforAtt;
    public Text SpeedLimit;
    public float enginepower;
    public float accelerationD;
    public float breackpower;
    public float capacity;
    public float breaker;
    /// <summary>
    /// Seconds left on the score popup; Update counts it down, fades the text and clears it at
    /// zero. timerchange does the same for the capacity popup.
    /// </summary>
    public static float timeradd = 0.0F;
    public static float timerchange = 0.0F;

    bool _doorPenaltyGet = false;

    public bool ADSBoolStation = false;

    public Slider AccelerationSlider;
    public Slider BreackSlider;
    public Slider AccelerationSliderOUT;
    public Slider BreackSliderOUT;

    public GameObject PauseScreen;
    public GameObject GameScreen;

    public int semCount = 0;

    bool _onStation = false;
    bool _doorsBeenOpened = false;

    public GameObject MoneyEarnScreen;
    /// <summary>
    /// Counts how many times the score was clamped at zero; it wraps back to 0 after passing 3.
    /// </summary>
    static int moneyZeroCount = 0;
    public Image cabinImage;
    public Sprite[] cabinSprite;
    int iStation = 0;

    private bool doorsAdsFlag = false;
    private bool pauseAdsFlag = false;

    public GBNHZshow GbnhZshow;

    public trainCar trainCar;

    /// <summary>
    /// Running total shown in the "+N" popup; AddScore resets it whenever the popup text has
    /// already been cleared.
    /// </summary>
    static int lastScore = 0;
    int doorpenalty = 500;
    float camNearClipPane = 0.05f;


    private static Control _instance = null;

    /// <summary>
    /// Found lazily with FindObjectOfType on first access and cached after that; this is separate
    /// from the static control field, which Awake assigns.
    /// </summary>
    public static Control Instance
    {
        get
        {
            if (_instance == null)
            {

                _instance = FindObjectOfType<Control>();
            }
            return _instance;
        }
    }

    public void Awake()
    {

        control = this;
       
    }

    void Start () {


        // The cabin and outside views each have their own throttle and brake slider, so both
        // sliders of a pair feed the same handler and the handler copies the value across.
        AccelerationSlider.onValueChanged.AddListener((a) =>
        {
            ValueChangeCheck();

        });

        BreackSlider.onValueChanged.AddListener((a) =>
        {
            ValueChangeCheckBreack();
        });
        AccelerationSliderOUT.onValueChanged.AddListener((a) =>
        {
            ValueChangeCheck();
        });

        BreackSliderOUT.onValueChanged.AddListener((a) =>
        {
            ValueChangeCheckBreack();
        });

        cabinImage.sprite = cabinSprite[Global.TrainSelect];
        // Stored as integers and scaled by 0.001, so a saved 500 becomes 0.5.
        trainengine = PlayerPrefs.GetInt("TrainEngine", 0) * 0.001f;
        trainbrakes = PlayerPrefs.GetInt("TrainBrakes", 0) * 0.001f;
        // The key is built by string concatenation, so train 2 reads "Svalue20". A stored 8 gives
        // enginepower 0.1 + 8/80 = 0.2.
        enginepower = 0.1f + PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + 0, 0) / 80;
        // Per-tick step of the applied throttle: a stored 5 gives 0.01 + 5/250 = 0.03, so going
        // from -2.5 to 0 takes about 84 ticks.
        accelerationD = 0.01f + PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + 1, 0) / 250;
        breaker = 0.4f + PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + 2, 0) / 20;
        // breaker and breackpower read the same stored value, index 2, with different scales.
        breackpower = 0.01f + PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + 2, 0) / 250;
        forward = true;

        Stantion = false;
        Butt_door = false;
        score = PlayerPrefs.GetInt("Score");
        scoreText.text = "Score: " + '\n' + score.ToString();
        camN = 1;
        // -2.5 is the throttle floor; ValueChangeCheck also treats it as the stop position.
        acceleration = -2.5f;
        accelerationT = -2.5f;
        Cabin.SetActive(false);
        cabinOut.SetActive(false);
        cam.transform.localPosition = new Vector3(5,   1.2f, 0.2f);
        cam.transform.localEulerAngles = new Vector3(15, 90, 0);
        Butt_stop = false;
        Butt_acceleration = false;
        GameObject[] train_doors = GameObject.FindGameObjectsWithTag("VagonAnimator");
        traindoor = new Animator[train_doors.Length];
        for (int i = 0; i < traindoor.Length; i++)
        {
            traindoor[i] = train_doors[i].GetComponent<Animator>();
        }
        snd = GetComponent<AudioSource>();
        spawn = GameObject.FindGameObjectsWithTag("spawn");
        // Adding 0 refreshes the score label and arms the popup timer without changing the score.
        AddScore(0);
        Capacity.text = "Capacity:" + '\n' + Train.Instance.CurrCapacity.ToString() + " / "+ Train.Instance.Capacity;
   }

   public void ValueChangeCheck()
    {
        // Whichever slider belongs to the visible view is the source, and the hidden one is made
        // to match. Setting the hidden slider fires its own listener, which then finds the values
        // already equal.
        if (Cabin.activeSelf)
        {
            acceleration = AccelerationSlider.value;
            AccelerationSliderOUT.value = AccelerationSlider.value;
        }
        else
        {
            acceleration = AccelerationSliderOUT.value;
            AccelerationSlider.value = AccelerationSliderOUT.value;
        }

        // At or below -2.5 the throttle is clamped and stop mode is engaged; any higher value
        // releases it.
        if (acceleration <= -2.5f)
        {
            acceleration = -2.5f;
            StopButton(true);
        }
        else
        {
            StopButton(false);
        }
    }
    public void ValueChangeCheckBreack()
    {
        if (Cabin.activeSelf)
        {
            breake = BreackSlider.value;
            BreackSliderOUT.value = BreackSlider.value;
        }
        else
        {
            breake = BreackSliderOUT.value;
            BreackSlider.value = BreackSliderOUT.value;
        }
    }
 
    void FixedUpdate()
    {
        // Each tick moves the applied values one fixed step toward their targets. For example,
        // with accelerationD 0.05, going from -2.5 to 0 takes 50 ticks, or 25 in stop mode, where
        // the steps are doubled.
        if (!Butt_stop)
        {
            if (accelerationT == acceleration) { }
            else if (accelerationT < acceleration)
            {
                accelerationT += accelerationD;
            }
            else if (accelerationT > acceleration)
            {
                accelerationT -= accelerationD;
            }

            if (breakeT == breake) { }
            else if (breakeT < breake)
            {
                breakeT += breackpower;
            }
            else if (breakeT > breake)
            {
                breakeT -= breackpower;
            }
        }
        else
        {
            if (breakeT == breake) { }
            else if (breakeT < breake)
            {
                breakeT += breackpower * 2;
            }
            else if (breakeT > breake)
            {
                breakeT -= breackpower * 2;
            }

            if (accelerationT == acceleration) { }
            else if (accelerationT < acceleration)
            {
                accelerationT += accelerationD * 2;
            }
            else if (accelerationT > acceleration)
            {
                accelerationT -= accelerationD * 2;
            }
        }
    }
    public void CloseDoor()
    {
        if (Butt_door == true)
        {
            // Only closes the doors when they are open, through OpenDoor's toggle, and plays the
            // door clip a second time. ADSBoolStation flips on every call whether or not the doors
            // were open.
            Instance.OpenDoor(); control.GetComponent<AudioSource>().PlayOneShot(control.sound_door);
        }
        Instance.ADSBoolStation = !Instance.ADSBoolStation;
    }

    /// <summary>
    /// Static, so it works through the control instance. Every call persists the clamped score to
    /// PlayerPrefs "Score" and restarts the 3-second popup.
    /// </summary>
    public static void AddScore(int sc)
    {

        Control.score += sc;
        Debug.Log("SC = " + sc);
        if (sc < 0) control.scoreTextpenalty.text = "penalty";
        // Positive amounts add up while the popup is still showing: +100 and then +50 within 3
        // seconds show "+150". Once Update clears the text, the next gain starts again from zero.
        if (control.scoreTextadd.text == string.Empty)
            lastScore = 0;
        if (sc < 0)
            control.scoreTextadd.text = sc.ToString();
        else if (sc > 0)
        {
            lastScore += sc;
            control.scoreTextadd.text = "+" + lastScore.ToString();
        }

        control.scoreTextadd.color = Color.white;
        control.scoreTextpenalty.color = Color.white;


        timeradd = 3f;
        // The score never goes below zero; a penalty that would make it negative leaves 0 and
        // bumps moneyZeroCount.
        if (score < 0)
        {
            score = 0;
            moneyZeroCount += 1;
        }
        if (moneyZeroCount > 3)
        {
            moneyZeroCount = 0;
        }

        PlayerPrefs.SetInt("Score", score);
        control.scoreText.text = "Score: " + '\n' + score.ToString();
    }
    /// <summary>
    /// Adds sc to the train's current passenger count. A negative value shows as " out-5", anything
    /// else as "+5", and the count is clamped at 0 before the label is refreshed.
    /// </summary>
    public static void ChangeCapacity(int sc)
    {
        Train.Instance.CurrCapacity += sc;
        if (sc < 0)
            control.CapacityChange.text = " out" + sc.ToString();
        else control.CapacityChange.text = "+" + sc.ToString();

        control.CapacityChange.color = Color.white;

        timerchange = 3f;
        if (Train.Instance.CurrCapacity < 0)
        {
            Train.Instance.CurrCapacity = 0;
        }
        control.Capacity.text = "Capacity:" + '\n' + Train.Instance.CurrCapacity.ToString() + " / " + Train.Instance.Capacity;

    
    }

    public void PauseCall()
    {
        // ShowNow is called on every second pause, starting with the second one.
        if(pauseAdsFlag == true)
        {
            GBNHZshow.Instance.ShowNow();
            pauseAdsFlag = false;
        }
        else
        {
            pauseAdsFlag = true;
        }
       
        Pause = true;
        PauseScreen.SetActive(true);
        
        GameScreen.SetActive(false);
        FindObjectOfType<Train>().GetComponent<AudioSource>().enabled = false;
        // A time scale of 0 stops FixedUpdate, and Time.deltaTime becomes 0, so the popup timers
        // in Update freeze too.
        Time.timeScale = 0;
    }
    void Update () {
        if (timeradd > 0)
        {
            timeradd -= Time.deltaTime;
            control.scoreTextadd.color = new Color(1, 1, 1, timeradd);
            control.scoreTextpenalty.color = new Color(1, 1, 1, timeradd);
        }
        else
        {
            control.scoreTextpenalty.text = null;
            control.scoreTextadd.text = null;
        }
        if (timerchange > 0)
        {
            timerchange -= Time.deltaTime;
            control.CapacityChange.color = new Color(1, 1, 1, timerchange);  
        }
        else
        {
            control.CapacityChange.text = null;
        }
        // While at a station, StationActive runs every frame. After leaving, the enabled door
        // indicator triggers DeactivateStation once, which disables it. After that each frame only
        // re-arms the open-door penalty.
        if (!Pause) {
            if (Stantion == true)
            {
                StationActive();
            }
            else if (openDoor.enabled == true)
            {
                DeactivateStation();
            }
            else
            {
                _doorPenaltyGet = false;
            }
        }

        // The door button is shown only below speed 2, or while the doors are open so they can
        // still be closed.
        if (Train.Instance.speed < 2 || Butt_door == true)
        {
            openDoor.gameObject.SetActive(true);
        }
        else
        {
            
            openDoor.gameObject.SetActive(false);
        }

    }

    public void CameraButton()
    {
        // Away from a station the button toggles between the cabin view (camN 1) and the outside
        // view (camN 0). At a station it only cycles camN through 0, 1, 2, and StationActive
        // positions the camera from camST on the next frame.
        if (Stantion == false)
        {
            snd.clip = Butt;
            snd.Play();
            if (camN == 0)
            {
                Cabin.SetActive(true);
                cabinOut.SetActive(false);
                cam.transform.localPosition = new Vector3(5,  1.2f, 0.2f);
                cam.transform.localEulerAngles = new Vector3(15,  90, 0);
                cam.nearClipPlane = camNearClipPane;
                camN = 1;

            }
            else if (camN == 1)
            {
                Cabin.SetActive(false);
                cabinOut.SetActive(true);
                cam.transform.localPosition = new Vector3(10.26f, 2.1f, 0.5f);
                cam.transform.localEulerAngles = new Vector3(10, 270, 0);
                cam.nearClipPlane = camNearClipPane;
                camN = 0;
            }
        }
        else
        {
            snd.clip = Butt;
            snd.Play();
            camN += 1;
            if (camN > 2)
            {
                camN = 0;
            }
        }
    }

    public void OpenDoor()
    {
        // Opening: animates every stored door Animator. On the first opening with spawnp false, it
        // places one "peoples" prefab per spawn point and removes 2 to 9 passengers for each,
        // since the integer Random.Range excludes 10.
        if (Butt_door == false)
        {
            openDoor.sprite = sprite_close;
            opedDoorsInCabin.SetActive(false);
            closeDoorsInCabin.SetActive(true);
            snd.clip = sound_door;
            snd.Play();
            Butt_door = true;
            doorb = true;
            _doorsBeenOpened = true;
            for (int i = 0; i < traindoor.Length; i++)
            {
                traindoor[i].SetBool("open", true);
            }
            if (spawnp == false)
            {
                for (int i = 0; i < spawn.Length; i++)
                {
                     Instantiate(Resources.Load("peoples"), spawn[i].transform.position, Quaternion.identity);
                    ChangeCapacity(-1 * Random.Range(2, 10));
                }
                spawnp = true;
            }
        }
        else
        {
            // Closing while doorb is set calls ShowNow on every second such closing.
            if(doorb)
            {
                
                Debug.Log("Show");
                if (doorsAdsFlag == true)
                {
                    Control.Instance.GbnhZshow.ShowNow();
                    doorsAdsFlag = false;
                }
                else
                {
                    doorsAdsFlag = true;
                }
            }
            


            doorb = false;
            for (int i = 0; i < traindoor.Length; i++)
            {
                traindoor[i].SetBool("open", false);
            }
            snd1.clip = doorclose;
            snd1.Play();
            openDoor.sprite = sprite_open;
            opedDoorsInCabin.SetActive(true);
            closeDoorsInCabin.SetActive(false);
            snd.clip = sound_door;
            snd.Play();
            Butt_door = false;

        }
    }

    public void TootButton()
    {
        snd.clip = Butt;
        snd.Play();
        snd1.clip = Toot;
        snd1.PlayOneShot(snd1.clip, 2);
    }
    
	/// <summary>
	/// Engaging stop also snaps the target throttle to the slider minimum.
	/// </summary>
	public void StopButton (bool on) {
        Butt_stop = on;
      
        if (Butt_stop == true)
        {

            acceleration = AccelerationSlider.minValue;
        }
    }

    public void StationActive()
    {
        // Arrival setup, guarded by oneshot. iStation counts 1..15 and then wraps to 0, and each
        // time it reaches 1 the door Animators are searched for again.
        if (oneshot == false)
        {
            iStation += 1;
            if(iStation > 15)
            {
                iStation = 0;
            }
            if(iStation == 1)
            {
                GameObject[] train_doors = GameObject.FindGameObjectsWithTag("VagonAnimator");
                traindoor = new Animator[train_doors.Length];
                for (int i = 0; i < traindoor.Length; i++)
                {
                    traindoor[i] = train_doors[i].GetComponent<Animator>();
                }

            }
            
            LANRIDORFlurry.Instance.pSetEventKeyVal("Station Arrive",iStation.ToString());
            _onStation = true;
            _doorsBeenOpened = false;
            camN = 0;
            oneshot = true;
            if (playsnd == false)
            {
                // Integer Random.Range(0, 100) gives 0..99, so each check passes for 61..99, 39%
                // of the time. The second clip gets its own independent roll.
                if (Random.Range(0, 100) > 60)
                {
                    snd1.clip = ad;
                    snd1.Play();
                    playsnd = true;
                }
                else if (Random.Range(0, 100) > 60)
                {
                    snd1.clip = ad1;
                    snd1.Play();
                    playsnd = true;
                }
            }
            if (forward == true)
            {
                camST = GameObject.FindGameObjectsWithTag("camst");
            }
            else
            {
                camST = GameObject.FindGameObjectsWithTag("camstback");
            }
            openDoor.enabled = true;
            Cabin.SetActive(false);
            cabinOut.SetActive(true);
        }
            // Runs every frame at the station: until a clip has played, each frame gives clip ad a
            // 19% chance (values 81..99) and clip ad1 a separate roll.
            oneshot = true;
            if (playsnd == false)
            {
                if (Random.Range(0, 100) > 80)
                {
                    snd1.clip = ad;
                    snd1.Play();
                    playsnd = true;
                }
                else if (Random.Range(0, 100) > 80)
                {
                    snd1.clip = ad1;
                    snd1.Play();
                    playsnd = true;
                }
            }
            // camST needs more than camN entries, since CameraButton can raise camN to 2.
            cam.transform.position = camST[camN].transform.position;
             cam.transform.LookAt(center.transform.position);
        cam.nearClipPlane = camNearClipPane;
        // If the doors are open while speedLerpN is above -2.4, the 500 penalty is charged once.
        // _doorPenaltyGet blocks repeats until Update clears it after the station is left.
        if (trainCar.speedLerpN > -2.4 && doorb == true)
        {
            if(_doorPenaltyGet == false)
            {
                Control.AddScore(-1 * doorpenalty);
                scoreTextpenalty.text = "open door penalty";
            }
                
            _doorPenaltyGet = true;
        }
    }

    public void Resume()
    {
        snd.clip = Butt;
        snd.Play();
        PauseScreen.SetActive(false);
     
        GameScreen.SetActive(true);
        FindObjectOfType<Train>().GetComponent<AudioSource>().enabled = true;
        AudioListener.volume = 1;
        // Both timeScale writes happen in the same call, so the game resumes at scale 1.
        Time.timeScale = 0;
        Pause = false;
        Time.timeScale =  1;
    }

    public void QuitButton()
    {
        snd.clip = Butt;
        snd.Play();
        Quit = true;
        // The time scale is global and survives scene loads, so it is reset before leaving a
        // paused game.
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }

    public void ReplayButton()
    {
        snd.clip = Butt;
        snd.Play();
        Quit = true;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Departure: closes any open doors the same way OpenDoor does, but without the ShowNow check.
    /// It then restores the cabin view and camera, and lets the arrival announcement play again at
    /// the next stop.
    /// </summary>
    public void DeactivateStation()
    {
        oneshot = false;
        if (Butt_door == true)
        {
            doorb = false;
            for (int i = 0; i < traindoor.Length; i++)
            {
                traindoor[i].SetBool("open", false);
            }
            snd1.clip = doorclose;
            snd1.Play();
            openDoor.sprite = sprite_open;
            opedDoorsInCabin.SetActive(true);
            closeDoorsInCabin.SetActive(false);
            snd.clip = sound_door;
            snd.Play();
            Butt_door = false;
            cabinOut.SetActive(false);
        }
        openDoor.enabled = false;
        Cabin.SetActive(true);
        cabinOut.SetActive(false);

        // Leaving a station without having opened the doors costs 1000 points.
        if(_doorsBeenOpened == false && _onStation == true)
        {
            Control.AddScore(-1000);
            control.scoreTextpenalty.text = "skipped station penalty";
        }
        _doorsBeenOpened = false;
        _onStation = true;

        cam.transform.localPosition = new Vector3(5, 1.2f, 0.2f);
        cam.transform.localEulerAngles = new Vector3(15, 90, 0);
        cam.nearClipPlane = camNearClipPane;
        camN = 1;
        playsnd = false;

    }

    /// <summary>
    /// Returns the element of obj nearest to ob, but only one whose squared distance is under
    /// 10000, that is within 100 units. If none is that close, the randomly chosen starting element
    /// is returned, and an empty array gives null.
    /// </summary>
    public GameObject closedbot(GameObject[] obj, GameObject ob)
    {
        float nearestxy = 10000;
        if (obj.Length > 0)
        {
            GameObject closestobj = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((ob.transform.position - obj[i].transform.position).sqrMagnitude < nearestxy)
                {
                    nearestxy = (ob.transform.position - obj[i].transform.position).sqrMagnitude;
                    closestobj = obj[i];
            }
        }

        return closestobj;
    }return null;
    }

}
