/*
 * Runs menu navigation, level progress and level results for the main menu and game scenes,
 * keeping all progress in PlayerPrefs. Awake calls PlayerLoadPrefs, which seeds missing keys,
 * unlocks the level after any starred level, shows the line buttons already bought, and then calls
 * LoadL. Update advances ftimer and runs the debug keys only while Time.timeScale is nonzero.
 * Pausing, winning and losing set timeScale to 0, so both stop until a button sets it back to 1.
 * Win and WinWithStars turn a result into one to three stars, store them, open the next level and
 * flush PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;
using System.Collections.Generic;
using Adman;
using Analytics;


public class tgGame : MonoBehaviour {

    /// <summary>
    /// When true, keys 1, 2 and 3 force a win with that many stars and key 0 forces a loss, through
    /// DebugUpd.
    /// </summary>
    [Header("For Debug")]
    public bool isDebugMode;

    /// <summary>
    /// strSceneMainMenu is compared with Application.loadedLevelName to set isMainMenu. Both names
    /// are also passed to Application.LoadLevel.
    /// </summary>
    [Header("Scenes Name")]
    public string strSceneMainMenu;
    public string strSceneGame;
    
	[Header("Game Params")]
	[Tooltip("Количество уровней")]
	public int levelMax = 6;
	[Tooltip("Количество очков в текущей сцене")]
	public int scoresOnCurrentLevel;
	public tgBar healthBar;
	[Tooltip("Текущее время в сцене")]
	public float ftimer;
	
	
	[Header("Popups Menu")]
	public GameObject popupMainMenu;
	public GameObject popupLevels;
	public GameObject popupOptions;
	public GameObject popupShop;
	
	[Header("Popups Game")]
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	
	[Header("Level Buttons")] 
	public tgLevelBtn[] levelBtns;

    /// <summary>
    /// Each button needs children named Locked and ButtonBuy plus a Button component. Once the
    /// matching line is owned, both children are hidden and the button is made interactable.
    /// </summary>
    public GameObject FilyovskayaLineButton;
    public GameObject KalininskayLineButton;

	[Header("Stars")]
	public GameObject[] starsOn;
	public GameObject[] starsOff;

	public GameObject LocationLoading;

    /// <summary>
    /// Only PlayerLoadPrefs sets this, and only in the main menu scene. When true, LoadL and
    /// GameUpd return early.
    /// </summary>
    private bool isMainMenu;
    public TrainSelect Market;
    
    void Awake()
    {
        if (Application.loadedLevelName == strSceneMainMenu)
        {
            Debug.Log("SNDVOL=" + AudioListener.volume);
        }
        // Cleared before the prefs load so that a freshly loaded scene starts with no level
        // points.
        scoresOnCurrentLevel = 0;
        PlayerLoadPrefs();
        
        // Stops the screen from dimming for as long as this component's scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    
    void Update()
    {
        // The timer and the debug keys both stop while a pause or result popup holds timeScale at
        // 0.
        if (Time.timeScale != 0) 
        {
            ftimer += Time.deltaTime;
            GameUpd();
        }
    }
	
	private int qwe;

    public void PlayerLoadPrefs()
    {
               
        // levelMax is written to prefs only from the main menu scene. The first star loop below
        // reads this pref, while the second loop uses the field.
        if (Application.loadedLevelName == strSceneMainMenu)
        {
        	isMainMenu = true;
            PlayerPrefs.SetInt("levelMax", levelMax);
        }
        // Each HasKey check writes a default only when the key is absent, so existing progress is
        // kept.
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
        }
        if (!PlayerPrefs.HasKey("scores"))
        {
            PlayerPrefs.SetInt("scores", 0);
        }
        if (!PlayerPrefs.HasKey("levelCurrent"))
        {
            PlayerPrefs.SetInt("levelCurrent", 0);
        }
        // levelOpened starts at 1 and levelStars1 at 0, so level 1 is playable. The loop below
        // sets every later level up to levelMax to -1, the value SetStars treats as locked.
        if (!PlayerPrefs.HasKey("levelOpened"))
        {
            PlayerPrefs.SetInt("levelOpened", 1);
        }
        if (!PlayerPrefs.HasKey("levelStars1"))
        {
            PlayerPrefs.SetInt("levelStars1", 0);
        }
        for (int i = 1; i <= PlayerPrefs.GetInt("levelMax"); i++)
        {
            if (!PlayerPrefs.HasKey("levelStars" + i.ToString()))
            {
                PlayerPrefs.SetInt("levelStars" + i.ToString(), -1);
            }
        }
        // Unlock pass: a level still at -1 becomes 0 when the level before it has at least one
        // star. Example: with levelStars2 = 2 and levelStars3 = -1, step i = 2 sets levelStars3 to
        // 0. A new 0 does not unlock the level after it. At i = 0 the loop reads levelStars0,
        // which GetInt returns as 0 while that key is unset.
        for (int i = 0; i < levelMax; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));

            if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) < 0 && PlayerPrefs.GetInt("levelStars" + i.ToString()) > 0)
            {
                PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
            }
        }

        // GetInt returns 0 for a missing key, so a line counts as bought only after LocationBuy
        // has stored 1.
        if(PlayerPrefs.GetInt("Filyovskaya") == 1)
        {
            FilyovskayaLineButton.transform.FindChild("Locked").gameObject.SetActive(false);
            FilyovskayaLineButton.transform.FindChild("ButtonBuy").gameObject.SetActive(false);
            FilyovskayaLineButton.GetComponent<Button>().interactable = true;
        }
        if (PlayerPrefs.GetInt("Kalininskaya") == 1)
        {
            KalininskayLineButton.transform.FindChild("Locked").gameObject.SetActive(false);
            KalininskayLineButton.transform.FindChild("ButtonBuy").gameObject.SetActive(false);
            KalininskayLineButton.GetComponent<Button>().interactable = true;
        }

        LoadL();
    }

    public void LoadL()
    {
        if (isMainMenu)
        {
            return;
        }

        int levelCur = PlayerPrefs.GetInt("levelCurrent");

        Debug.Log("<color=yellow><b>Level " + levelCur.ToString() + " is Loaded</b></color>");

        if (levelCur == 1)
        {
        }
        else if (levelCur == 2)
        {
        }
        else if (levelCur == 3)
        {
        }
        else if (levelCur == 4)
        {
        }
        else if (levelCur == 5)
        {
        }
        else if (levelCur == 6)
        {
        }
    }

    /// <summary>
    /// Passes each stored star count, including -1 for a locked level, to button i, which stands
    /// for level i + 1. If levelBtns is shorter than levelMax, the indexing throws.
    /// </summary>
    public void LoadLevelButtons()
    {
        for (int i = 0; i < levelMax; i++)
        {
            levelBtns[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
        }
    }
    

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }

    /// <summary>
    /// Looks up an active object by name on every call. If no active object has that name, Find
    /// returns null and the chained GetComponent call throws.
    /// </summary>
    public void soundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }
   
	//
	// кнопки
	// 
	
	public void btnQuit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// If the stored levelMax is 1, this goes straight to level 1. Otherwise it opens the shop and
	/// hides the main menu popup.
	/// </summary>
	public void btnStart()
	{
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("levelMax") == 1)
		{
			PlayerPrefs.SetInt("levelCurrent", 1);
			Application.LoadLevel(strSceneGame);
		}
		else
		{
            btnShopOnOff(true);
			btnMainMenuOnOff(false);
		}
	}
    public void ShopNext()
    {
        Time.timeScale = 1;
        btnShopOnOff(false);
    }

    public void ShopBack()
    {
        Time.timeScale = 1;
        btnShopOnOff(true);
        btnMainMenuOnOff(false);
    }

    public void LocationBack()
    {
        Time.timeScale = 1;
        btnShopOnOff(true);
    }

	/// <summary>
	/// Time is restarted before the coroutine starts, because WaitForSeconds uses scaled time and
	/// would never finish while timeScale is 0.
	/// </summary>
	public void LocationNext()
	{
		LocationLoading.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine (StartLevel());
	}

	/// <summary>
	/// Loads the game scene after two scaled seconds.
	/// </summary>
	public IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(strSceneGame);
	}

    /// <summary>
    /// Index 0 buys the Filyovskaya line for 5000 and index 1 buys the Kalininskaya line for 15000,
    /// both paid from the Score pref, a separate key from the scores total that wins add to.
    /// Example: Score 6000 with i = 0 leaves 1000. Too little Score, or any other index, changes
    /// nothing, but the Score label is refreshed in every case.
    /// </summary>
    public void LocationBuy(int i)
    {
        switch (i)
        {
            case 0:
                if (PlayerPrefs.GetInt("Score") >= 5000)
                {
                    PlayerPrefs.SetInt("Filyovskaya", 1);
                    PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 5000);
                    FilyovskayaLineButton.transform.FindChild("Locked").gameObject.SetActive(false);
                    FilyovskayaLineButton.transform.FindChild("ButtonBuy").gameObject.SetActive(false);
                    FilyovskayaLineButton.GetComponent<Button>().interactable = true;
                }
                else
                {

                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("Score") >= 15000)
                {
                    PlayerPrefs.SetInt("Kalininskaya", 1);
                    PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 15000);
                    KalininskayLineButton.transform.FindChild("Locked").gameObject.SetActive(false);
                    KalininskayLineButton.transform.FindChild("ButtonBuy").gameObject.SetActive(false);
                    KalininskayLineButton.GetComponent<Button>().interactable = true;
                }
                else
                {

                }
                break;
        }

        Market.Score.text = PlayerPrefs.GetInt("Score").ToString();
    }
	
	public void LevelsBack()
	{
		Time.timeScale = 1;
		btnLevelsOnOff(false);
	}
	
	public void btnRestart()
	{
		Time.timeScale = 1;
		Application.LoadLevel(strSceneGame);
	}
	
	/// <summary>
	/// levelCurrent stops at levelMax, so on the last level this button reloads that same level.
	/// </summary>
	public void btnNextLevel()
	{
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("levelCurrent") < levelMax)
		{
			PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
		}
		Application.LoadLevel(strSceneGame);
	}
	
	/// <summary>
	/// Stores n with no range check before the game scene loads.
	/// </summary>
	public void btnLevel(int n)
	{
		Debug.Log("<color=yellow><b>Level " + n.ToString() + " is Loaded</b></color>");

		Time.timeScale = 1;
		PlayerPrefs.SetInt("levelCurrent", n);
		Application.LoadLevel(strSceneGame);
	}

    public void btnMainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(strSceneMainMenu);
    }
	
	public void btnMainMenuOnOff(bool b)
	{
		if (b)
		{
			popupMainMenu.SetActive( true );
		}
		else
		{
			popupMainMenu.SetActive( false );
		}
	}
	
	/// <summary>
	/// The options popup and the levels popup each replace the main menu, and closing either one
	/// shows the main menu again.
	/// </summary>
	public void btnOptionsOnOff(bool b)
	{
		if (b)
		{
			popupMainMenu.SetActive(false);
			popupOptions.SetActive( true );
		}
		else
		{
			popupMainMenu.SetActive(true);
			popupOptions.SetActive( false );
		}
	}

    public void btnLevelsOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupLevels.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupLevels.SetActive(false);
        }
    }
    
	/// <summary>
	/// Pausing sets timeScale to 0, which also halts Update's timer and debug keys until play
	/// resumes.
	/// </summary>
	public void btnPauseOnOff(bool b)
	{
		if (b)
		{
			Time.timeScale = 0;
			popupPause.SetActive(true);
		}
		else
		{
			Time.timeScale = 1;
			popupPause.SetActive(false);
		}
	}

    /// <summary>
    /// Both branches set timeScale to 1, so opening or closing the shop also unpauses the game.
    /// </summary>
    public void btnShopOnOff(bool b)
    {
        if (b)
        {
            Time.timeScale = 1;
            popupShop.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            popupShop.SetActive(false);
        }
    }

    public void SetLocation(int i)
    {
        PlayerPrefs.SetInt("Line", i);
    }

    /// <summary>
    /// Clamps stars to the range 1 to 3, so 0 becomes 1 and 5 becomes 3. It then records the result
    /// the same way Win does, but with this count instead of one derived from points.
    /// </summary>
    public void WinWithStars(int stars)
    {
        Time.timeScale = 0;

        if (stars < 1)
        {
            stars = 1;
        }
        else if(stars > 3)
        {
            stars = 3;
        }
        Debug.Log("Stars" + stars);

        PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);

        popupWin.SetActive(true);


        // All six star objects are turned on first. Then the first stars entries of starsOff and
        // the rest of starsOn are turned off, leaving three visible. Example: stars = 2 shows
        // starsOn[0], starsOn[1] and starsOff[2].
        for (int i = 0; i < 3; i++)
        {
            starsOff[i].SetActive(true);
        }
        for (int i = 0; i < 3; i++)
        {
            starsOn[i].SetActive(true);
        }

        for (int i = 0; i < stars; i++)
        {
            starsOff[i].SetActive(false);
        }
        for (int i = stars; i < 3; i++)
        {
            starsOn[i].SetActive(false);
        }

        // Writes to levelStars plus levelCurrent, replacing any earlier result, even a higher one.
        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);

        // The next level opens only when the current level is the highest opened level and is
        // below the stored levelMax, so replaying an older level opens nothing. Example:
        // levelCurrent 3, levelOpened 3 and levelMax 6 set levelOpened to 4.
        if (PlayerPrefs.GetInt("levelCurrent") == PlayerPrefs.GetInt("levelOpened") && PlayerPrefs.GetInt("levelOpened") < PlayerPrefs.GetInt("levelMax")) PlayerPrefs.SetInt("levelOpened", PlayerPrefs.GetInt("levelOpened") + 1);

        // Flushes PlayerPrefs so the new stars and the opened level are written out right away.
        Save();
    }
	
	/// <summary>
	/// Derives stars from scoresOnCurrentLevel: 300 or more gives 3, 200 to 299 gives 2, and
	/// anything lower, including 0, gives 1. So every win records at least one star.
	/// </summary>
	public void Win()
	{
		Time.timeScale = 0;
			
		int sts=0;


		PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);
		
		popupWin.SetActive( true );

		if (scoresOnCurrentLevel >= 300) sts = 3;
        else if (scoresOnCurrentLevel >= 200) sts = 2;
		else sts = 1;
		
		for (int i = 0; i < 3; i++)
		{
			starsOff[i].SetActive(true);
		}
		for (int i = 0; i < 3; i++)
		{
			starsOn[i].SetActive(true);
		}
		
		for (int i = 0; i < sts; i++)
		{
			starsOff[i].SetActive(false);
		}
		for (int i = sts; i < 3; i++)
		{
			starsOn[i].SetActive(false);
		}
		
        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), sts);
		if (PlayerPrefs.GetInt("levelCurrent") == PlayerPrefs.GetInt("levelOpened") && PlayerPrefs.GetInt("levelOpened") < PlayerPrefs.GetInt("levelMax")) PlayerPrefs.SetInt("levelOpened", PlayerPrefs.GetInt("levelOpened") + 1);
		
		Save();
	}
	
	/// <summary>
	/// Freezes time and shows the lose popup. It records no score, stars or progress.
	/// </summary>
	public void Lose()
	{
		Time.timeScale = 0;

		popupLose.SetActive( true );

	}
	
	public void Save()
	{       
		PlayerPrefs.Save();
	}
	
	
	
    /// <summary>
    /// Called from Update on every unpaused frame. It skips debug handling in the main menu.
    /// </summary>
    public void GameUpd()
    {
        if (isMainMenu) 
        {
            return;
        }
        DebugUpd();
    }
    
    /// <summary>
    /// The else-if chain handles at most one key per frame, checking 1, 2 and 3 before 0. After a
    /// forced result, timeScale is 0, so no further key is handled until time resumes.
    /// </summary>
    private void DebugUpd()
    {
        if (isDebugMode)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) WinWithStars(1);
            else if (Input.GetKeyDown(KeyCode.Alpha2)) WinWithStars(2);
            else if (Input.GetKeyDown(KeyCode.Alpha3)) WinWithStars(3);
            else if (Input.GetKeyDown(KeyCode.Alpha0)) Lose();
        }


    }

}
