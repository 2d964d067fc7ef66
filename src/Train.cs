/*
 * Builds the player train's waypoint path from the children of "WayPointGroup" according to the
 * saved "Line" choice. Each unpaused frame, it derives the engine sound, the displayed speed and
 * an over-limit score penalty from trainCar.speedLerpN. Instance finds the Train lazily, and
 * MyComparer orders objects by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class MyComparer : IComparer<GameObject> 
{
    public int Compare(GameObject x, GameObject y)
    {
        return x.name.CompareTo(y.name);
    }
}

public class Train : MonoBehaviour 
{
    static  Train _instance;
    public Control control;
    public static Train Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<Train>();
            return _instance;
        }
    }
    public Transform[] path;
    Component[] path4train;
    int i = 0;
    GameObject inst;
	int speedpenalty= 100;

    public float speedmax = 300f;
    public float speed;
    public float Capacity;
    public float CurrCapacity;
    public AudioSource snd;
    public float CollSize;
    public trainCar trainCar;

   
    public Vector3 vPoint;

    void Start()
    {
        snd = GetComponent < AudioSource>() ;
        speedmax = 300f;

        // Index 0 of GetComponentsInChildren is the group's own Transform, so path is one shorter
        // and copies from i + 1.
        path4train = GameObject.Find("WayPointGroup").GetComponentsInChildren<Transform>();
        path = new Transform[path4train.Length-1];
        Debug.Log("Line "+PlayerPrefs.GetInt("Line"));

        if (PlayerPrefs.GetInt("Line") == 0)
        {
          for (int i = 0; i < path4train.Length - 1; i++)
          {
            path[path.Length-1-i] = path4train[i+1].transform;
          }
        }
        else
            if (PlayerPrefs.GetInt("Line") == 1)
            {
                Debug.Log("Line " + PlayerPrefs.GetInt("Line"));
                for (int i = 0; i < path4train.Length - 1; i++)
                {
                    path4train[i+1].gameObject.AddComponent<BoxCollider>().size = new Vector3(5, 5, 5);
                    path[i] = path4train[i+1].transform;
                }
            }
        else
            if (PlayerPrefs.GetInt("Line") == 2)
            {
                Debug.Log("Line " + PlayerPrefs.GetInt("Line"));
                for (int i = 0; i < path4train.Length - 1; i++)
                {
                    path4train[i+1].gameObject.AddComponent<BoxCollider>().size = new Vector3(30, 30, 30);
                    path[i] = path4train[i+1].transform;
                }
            }
    }

    void Update()
    {
		if (Control.control.Pause != true) {
			if (trainCar.speedLerpN < -2.48f) {
				snd.volume = Mathf.Lerp (GetComponent<AudioSource> ().volume, 0.0f, Time.deltaTime * 2);
			} else {
				snd.volume = Mathf.Lerp (GetComponent<AudioSource> ().volume, 0.5f, Time.deltaTime * 2);
			}
			// speedLerpN is -2.5 at rest; for example, -0.5 gives a pitch of 0.3 + 2 * 0.75 = 1.8
			// and a speed of 2 * 22 = 44.
			snd.pitch = 0.3f + (trainCar.speedLerpN + 2.5f) * 3 / 4;
			speed = (int)((trainCar.speedLerpN + 2.5) * 22);
			if (trainCar.speedLerpN < -2.4) {
				speed = 0;
			}
			if (speed <= speedmax) {
				Control.control.Speed.text = ("Speed: " + '\n' + speed.ToString () + "km/h");
			} else {
				Control.control.Speed.text = ("Speed: " + '\n' + speed.ToString () + "km/h");
				// Above speedmax, the penalty is taken only on frames where frameCount % 400 == 1,
				// so about once every 400 frames.
				if (Time.frameCount % 400 == 1) {
					Control.AddScore (-1 * speedpenalty);
				}
				Control.control.scoreTextpenalty.text = ("speed limit penalty");
			}

		} else {
			snd.volume = 0;
		}
    }
}
