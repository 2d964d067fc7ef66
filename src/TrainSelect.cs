/*
 * Runs the train shop: browsing trains, buying them, upgrading their stats and carriage count with
 * the saved score, and listing one TrainList row per carriage. Ownership, stat values and levels
 * live in PlayerPrefs under keys built from the train and slider indices, e.g. train 1 slider 2 is
 * "Svalue12". Next, Prev and the buy methods change a key, then call mag and play, which reload
 * every slider, price and button from PlayerPrefs. play ends by copying the values into Global
 * through SaveLocalData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrainSelect : MonoBehaviour {

    #region Variables
    public static int adsCounter;
    public Text Score;
    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;
    int[] trainCosts;
    string[] trainNames;
    int[][] trainStatsMin;
    int[][] trainStatsMax;
    int[] statCosts;
    int[] carriageCosts;
    public Text TrainNameText;
    public Text TrainCost;
    public GameObject buttonNext;
    public GameObject buttonPrev;
    public GameObject Play;
    public GameObject Buy;
    private int indexTrain;
    /// <summary>
    /// One flag per train, 1 meaning owned, filled by LoadData.
    /// </summary>
    public int[] trainmass;
    //Обьекты на сцене
    public Slider[] sliders;
    public Text[] money;
    /// <summary>
    /// One price per slider, set by mag and read by buyUP.
    /// </summary>
    public float[] cost;
    public GameObject[] buybutton;
    public int shipspent;
    public Slider Health;
    public Slider Speed;
    public Slider CountGun;
    public Slider Agility;
    public bool IsAmazon;
    #endregion

    #region Mag'azine

    [Header("Магазин вагонов")]
    public Transform Tartgetparent;
    public List<TrainList> TrainsList;
    public GameObject TVagonPrefab;
    /// <summary>
    /// Mirrors the saved Score for display; Start overwrites it, so the initializer only lasts
    /// until then.
    /// </summary>
    public int scoreadd = 1000000;

    static TrainSelect _instance = null;
    /// <summary>
    /// Found on first use and cached; TrainList rows reach the score label through it.
    /// </summary>
    public static TrainSelect Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrainSelect>();
            }
            return _instance;
        }
    }

    #endregion
    
    /// <summary>
    /// Wipes every saved key and reloads scene 0.
    /// </summary>
    public void CheatReset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Application.LoadLevel(0);
    }
    
    public void CheatMoney()
    {
        scoreadd = PlayerPrefs.GetInt("Score", 0) + 5000;
        Score.text = scoreadd.ToString();
        PlayerPrefs.SetInt("Score", scoreadd);
    }    
    
    public void Start() {        
        if (!PlayerPrefs.HasKey("Score"))
        {           
            PlayerPrefs.SetInt("Score", 0);
        }

        // Each table has eight rows, one per train index.
        trainCosts = new int[] { 0, 1000, 1400, 1800, 2200, 2600, 3000, 4500 };
        trainNames = new string[] { "Candy Train", "Icicle Train", "Hearth Train", "Marmalade Train", "Blizzard Train", "Snuggle Train", "Mistletoe Train", "Snowflake Train" };
        trainStatsMin = new int[][] { new int[] { 2, 1, 2 }, new int[] { 3, 2, 3 }, new int[] { 4, 3, 2 }, new int[] { 3, 4, 3 }, new int[] { 5, 3, 3 }, new int[] { 4, 5, 4 }, new int[] { 6, 4, 4 }, new int[] { 5, 5, 5 } };
        trainStatsMax = new int[][] { new int[] { 5, 5, 5}, new int[] { 7, 6, 6 }, new int[] { 7, 7, 7 }, new int[] { 7, 8, 8 }, new int[] { 8, 7, 9 }, new int[] { 8, 8, 10 }, new int[] { 9, 10, 9 }, new int[] { 10, 10, 10 } };
        // statCosts is indexed by a stat's value plus one, e.g. value 3 costs 200 to raise; its 11
        // entries cover values up to 9 under a maximum of 10. carriageCosts is indexed by the
        // current count, e.g. one carriage makes the next cost 150.
        statCosts = new int[] { 0, 100, 125, 150, 200, 250, 300, 400, 500, 600, 700 };
        carriageCosts = new int[] { 0, 150, 200, 250, 300 };
       
        cost = new float[money.Length];
        trainmass = new int[trains.Length];

        // Reset on every Start; Next and Prev later store the browsed index here.
        PlayerPrefs.SetInt("Train", 0);
        scoreadd = PlayerPrefs.GetInt("Score", 0);

        Score.text = scoreadd.ToString();

        // Next and Prev keep indexTrain equal to Global.TrainSelect; BuyShip checks the price with
        // one and marks ownership with the other.
        indexTrain = Global.TrainSelect;

        trains[indexTrain].SetActive(true);
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];

        buttonNext.SetActive(true);
        buttonPrev.SetActive(true);


        // Hiding the buttons at the ends keeps Next and Prev inside the tables.
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        // play runs after mag, so for an unowned train it hides the buy buttons and price labels
        // mag has just filled.
        mag();
        play();
    }

	public void Reward()
	{
		scoreadd = PlayerPrefs.GetInt("Score", 0) + 200;
		Score.text = scoreadd.ToString();
		PlayerPrefs.SetInt("Score", scoreadd);
	}



    /// <summary>
    /// Ship stats read the same Svalue keys, e.g. ship 2 damage is "Svalue21". Each Global.train
    /// entry gets the current slider values, not values of its own train.
    /// </summary>
    public void SaveLocalData()
    {
        for (int a = 0; a < Global.ships.Length; a++)
        {
            Global.ships[a].boom = PlayerPrefs.GetFloat("Svalue" + a + 0, 0);
            Global.ships[a].damage = PlayerPrefs.GetFloat("Svalue" + a + 1, 0);
            Global.ships[a].range = PlayerPrefs.GetFloat("Svalue" + a + 2, 0);
            Global.ships[a].bullettime = PlayerPrefs.GetFloat("Svalue" + a + 3, 0);
        }
        for (int a = 0; a < trainmass.Length; a++)
        {
            Global.train[a].speed = sliders[0].value;
            Global.train[a].engine = sliders[1].value;
            Global.train[a].breakes = sliders[2].value;
            // sliders is expected to hold three stat sliders and then the carriage slider,
            // matching the three-column stat tables.
            Global.train[a].vagoncount = (int)sliders[3].value;
        }
    }
    private void LoadData()
    {
        // Train 0 is always owned, so its key is never read.
        for (int a = 1; a < trainmass.Length; a++)
        {
            trainmass[a] = PlayerPrefs.GetInt("store" + a, 0);
        }
        trainmass[0] = 1;
    }


    public void BuyShip()
    {
        if (PlayerPrefs.GetInt("Score", 0) >= trainCosts[indexTrain])
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - trainCosts[indexTrain]);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Train", indexTrain.ToString());
            GBNHZshow.Instance.ShowWithDelay(3.5f);
            // LoadData reads this key back during the play call below.
            PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
            play();
            mag();
        }
    }
    public void play()
    {
        LoadData();
        // Only the selected train's entry changes anything in this loop.
        for (int a = 0; a < trains.Length; a++)
        {
            if (trainmass[a] == 1)
            {
                if (a == Global.TrainSelect)
                {
                    for (int b = 0; b < sliders.Length; b++)
                    {
                        sliders[b].interactable = true;
                    }
                    Buy.SetActive(false);
                    Play.SetActive(true);
                }
            }
            else
            {
                if (a == Global.TrainSelect)
                {
                    for (int b = 0; b < sliders.Length; b++)
                    {
                        sliders[b].interactable = false;
                    }
                    Buy.SetActive(true);
                    Play.SetActive(false);
                }
            }
        }

        for (int a = 0; a < sliders.Length; a++)
        {
            // Every slider but the last is a stat bounded by the train's table; the last is the
            // carriage count, capped at 5 and defaulting to 0.
            sliders[a].maxValue = a + 1 < sliders.Length ? trainStatsMax[Global.TrainSelect][a] : 5;
            sliders[a].value = a + 1 < sliders.Length ? PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, trainStatsMin[Global.TrainSelect][a]) : PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, 0);
        }

        // Old rows are destroyed so the list matches the current train and carriage count.
        if (TrainsList.Count > 0)
        {
            for (int a = 0; a < TrainsList.Count; a++)
            {
                Destroy(TrainsList[a].gameObject);
            }
        }
        TrainsList = new List<TrainList>();

        for (int a = 0; a < sliders[sliders.Length - 1].value; a++)
        {

            TrainsList.Add(Instantiate(TVagonPrefab).GetComponent<TrainList>());
            TrainsList[a].transform.parent = Tartgetparent;

            // Uses the key TrainList.OnClick writes, e.g. row 0 of train 3 reads "Trainlist03".
            TrainsList[a].lvl = PlayerPrefs.GetInt("Trainlist" + (a) + Global.TrainSelect, 0);
            TrainsList[a].index = a;
            // Same formulas as TrainList.OnClick, so a fresh row matches a bought one.
            TrainsList[a].cost = 50 + 25 * TrainsList[a].lvl;
            TrainsList[a].Cost.text = TrainsList[a].cost.ToString();
            TrainsList[a].Col.text = (5 + 3 * TrainsList[a].lvl).ToString();
            if (TrainsList[a].lvl >= 5)
            {
                TrainsList[a].Buybtn.SetActive(false);
            }


            TrainsList[a].gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        // An owned train shows buttons for stats below their maximum; an unowned one hides them
        // and clears the prices.
        if (trainmass[Global.TrainSelect] == 1)
        {
            for (int a = 0; a < sliders.Length; a++)
            {
                if (sliders[a].value < sliders[a].maxValue)
                {
                    buybutton[a].SetActive(true);
                }
            }
        }
        else
            for (int a = 0; a < sliders.Length; a++)
            {
                buybutton[a].SetActive(false);
                money[a].text = "";
            }
        SaveLocalData();
    }
    public void Next()
    {
        // The Next button is hidden on the last train, which keeps this index inside the tables.
        indexTrain++;
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];
        PlayerPrefs.SetInt("Train", indexTrain);
        buttonPrev.SetActive(true);
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int a = 0; a < trains.Length; a++)
        {
            trains[a].SetActive(false);
        }
        trains[indexTrain].SetActive(true);

        // Set as if unowned; play below switches them for an owned train.
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

        mag();
        play();



        // Reloads the same slider values mag and play have just set.
        for (int a = 0; a < sliders.Length; a++)
        {
            sliders[a].maxValue = a + 1 < sliders.Length ? trainStatsMax[Global.TrainSelect][a] : 5;
            sliders[a].value = a + 1 < sliders.Length ? PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, trainStatsMin[Global.TrainSelect][a]) : PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, 0);
        }
    }
    public void buyUP(int i)
    {

        int price = (int)cost[i];
        if (PlayerPrefs.GetInt("Score", 0) >= price)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - price);
            // Stores the next level; play and mag then read it back into the slider.
            PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + i, sliders[i].value + 1);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            play();
            mag();
            // The slider already holds the bought level, so reaching the maximum hides its button.
            if (sliders[i].value == sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
            }
            LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade " + i.ToString(), (sliders[i].value + 1).ToString());
        }

    }
    public void Prev()
    {
        // The Prev button is hidden on the first train, keeping this index at zero or above.
        indexTrain--;
        TrainCost.text = trainCosts[indexTrain].ToString();
        TrainNameText.text = trainNames[indexTrain];
        PlayerPrefs.SetInt("Train", indexTrain);

        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        for (int a = 0; a < trains.Length; a++)
        {
            trains[a].SetActive(false);
        }
        Debug.Log("indexTrain = " + indexTrain);
        trains[indexTrain].SetActive(true);

        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        // mag runs unless a negative value is stored under the plain key store.
        if (PlayerPrefs.GetInt("store", 0) >= 0)
        {
            mag();
        }
        play();

        for (int a = 0; a < sliders.Length; a++)
        {
            sliders[a].maxValue = a + 1 < sliders.Length ? trainStatsMax[Global.TrainSelect][a] : 5;
            sliders[a].value = a + 1 < sliders.Length ? PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, trainStatsMin[Global.TrainSelect][a]) : PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, 0);
        }
    }
    private void mag()
    {
        for (int a = 0; a < sliders.Length; a++)
        {
            sliders[a].maxValue = a + 1 < sliders.Length ? trainStatsMax[Global.TrainSelect][a] : 5;
            sliders[a].value = a + 1 < sliders.Length ? PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, trainStatsMin[Global.TrainSelect][a]) : PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + a, 0);
            if (sliders[a].value == sliders[a].maxValue)
            {
                buybutton[a].SetActive(false);
                money[a].text = "";
            }
            else
            {
                // Prices follow the tables: a stat at 3 costs statCosts[4], 200; one carriage
                // costs carriageCosts[1], 150.
                cost[a] = a + 1 < sliders.Length ? statCosts[(int)sliders[a].value + 1] : carriageCosts[(int)sliders[a].value];
                buybutton[a].SetActive(true);
                money[a].text = cost[a].ToString();
            }
        }

    }
    public void ValueChangeCheck()
    {
    }
}
