/*
 * Loads a level frame by frame behind a loading panel. It instantiates a base object whose
 * children carry ParentManager records, counts all records, adds an optional location, then
 * rebuilds each parent's children at most blockSize per frame. Update steps an integer
 * loadingState and, each frame, refreshes the progress bar and the animated dots. When every
 * parent is filled, it hides itself and the main camera and activates finallyGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {
    private const int blockSize = 100;
    public GameObject genericBase;
	public GameObject location;
	public GameObject botGroup;
	public GameObject panelLoading;
	public Text txtLoading;
	public Image loadingProgress;
	public GameObject finallyGame;
    private int dotsLoadingCounter;
    private int dotsLoadingState;
    private int loadingState;
    private int objectsLoaded;
    private int objectsTotal;
    private int partLoaded;
    private int partTotal;
    private ParentManager currentParent;
    private bool donePart;
    private bool finishLoading;

    private void Awake()    {
        panelLoading.SetActive(true);
        objectsLoaded = 0;
        // Starts at 1, so the division in UpdateProgressBar never divides by zero, even with no
        // parts.
        objectsTotal = 1;
        loadingProgress.fillAmount = 0;
        dotsLoadingState = 0;
        UpdateDotsLoadingState();
    }
	
    private void Start() {
        loadingState = 0;
        
        foreach (Camera cam in FindObjectsOfType<Camera>()) {
			if (cam.enabled) {
				cam.nearClipPlane = 0;
				cam.farClipPlane = 0;
				break;
			}
		}
    }

	/// <summary>
	/// The dot count changes only every 10 calls and wraps after three, e.g. calls 1 to 10 show
	/// LOADING and calls 11 to 20 show LOADING.
	/// </summary>
	private void UpdateDotsLoadingState() {
		txtLoading.text = "LOADING";
		for (int i = 0; i < dotsLoadingState; i++) {
			txtLoading.text += ".";
		}
		dotsLoadingCounter++;
		if (dotsLoadingCounter == 10) {
			dotsLoadingCounter = 0;
			dotsLoadingState++;
			if (dotsLoadingState > 3) {
				dotsLoadingState = 0;
			}
		}
	}
	
	private void UpdateProgressBar() {
		loadingProgress.fillAmount = 1.0f * objectsLoaded / objectsTotal;
	}
    
    private void Update() {
		// This branch runs on the frame after the last part is done, so the final progress has
		// been drawn once.
		if (finishLoading) {
			gameObject.SetActive(false);
			Camera.main.gameObject.SetActive(false);
			if (botGroup != null) {
				botGroup = Instantiate(botGroup);
			}
			finallyGame.SetActive(true);
		} else {
			if (loadingState == 0) {
				// Each child of the base is expected to carry a ParentManager; one without it is
				// only logged here.
				genericBase = Instantiate(genericBase);
				foreach (Transform child in genericBase.transform) {
					ParentManager parent = child.GetComponent<ParentManager>();
					if (parent != null) {
						objectsTotal += parent.childsInfo.Length;
					} else {
						Debug.LogError("ParentManager expected!");
					}
				}
				loadingState++;
			} else if (loadingState == 1) {
				// State 1 only spends a frame before the location is created.
				loadingState++;
			} else if (loadingState == 2) {
				if (location != null) {
					location = Instantiate(location);
				}
				// donePart both advances loadingState at the end of this frame and makes state 3
				// select its parent.
				donePart = true;
			} else if (loadingState - 3 < genericBase.transform.childCount) {
		        if (donePart) {
		            donePart = false;
		            currentParent = genericBase.transform.GetChild(loadingState - 3).GetComponent<ParentManager>();
		            partLoaded = 0;
		            partTotal = currentParent.childsInfo.Length;
		        }
		        // A part of 250 records takes three frames (100, 100, 50); one of exactly 200
		        // needs a third frame that only sets donePart.
		        for (int i = 0; i < blockSize; i++) {
		            if (partLoaded == partTotal) {
		                donePart = true;
		                break;
		            }
		            Transform newObject = (Transform)Instantiate(currentParent.childsInfo[partLoaded].prefab);
		            newObject.SetParent(currentParent.transform);
		            newObject.localPosition = currentParent.childsInfo[partLoaded].position;
		            newObject.localRotation = currentParent.childsInfo[partLoaded].rotation;
		            newObject.localScale = currentParent.childsInfo[partLoaded].scale;
		            objectsLoaded++;
		            partLoaded++;
		        }
		    } else {
	            finishLoading = true;
			}
		}
		UpdateProgressBar();
		UpdateDotsLoadingState();
		if (donePart) {
			loadingState++;
		}
    }
}
