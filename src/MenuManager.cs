/*
 * Drives the main, location and level-select menus, with progress kept in PlayerPrefs under
 * per-location keys. Start sizes the progress arrays and loads them, and may open the level menu
 * directly. Selecting a location redraws the level buttons from the loaded progress. LoadLevel and
 * LoadSurvival save the chosen level before loading a scene named after the location.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public const int mainMenuSelector = 0;
    public const int locationsSelector = 1;
    public const int levelsSelector = 2;

    private bool isSurvival = false;

    public RectTransform MainMenu;
    public RectTransform LocationsMenu;
    public RectTransform LevelMenu;

    public Sprite blocked;
    public Sprite unlocked;
    public Sprite[] star; //star3, star2, star1

    public GameObject[] lvlButtons;
    public GameObject[] locationButtons;
    public GameObject textLoading;

    public PlayerData playerInfo;

    void Start()
    {
        // Both arrays are recreated before LoadPlayerData because loading writes into them by
        // location index.
        playerInfo.LevelsCurrent = new int[locationButtons.Length]; //пересоздаем массивы уровней
        playerInfo.LevelsEnded = new int[locationButtons.Length]; //пересоздаем массивы пройденных уровней
        LoadPlayerData(); //Загружаем игровые данные

        // A stored 1 opens the level menu once and is reset to 0. Without the key, no menu is
        // selected and the panels stay as the scene set them.
        if (PlayerPrefs.HasKey("levels"))
        {
            if (PlayerPrefs.GetInt("levels", 0) == 1)
            {
                SelectMenu(levelsSelector); //открываем меню уровней
                UpdateStars(lvlButtons.Length); //обновляем уровни и звездочки
                PlayerPrefs.SetInt("levels", 0);
            }
            else
            {
                SelectMenu(mainMenuSelector); //сразу открываем
            }
        }
    }

    void SelectMenu(int i)
    {
        // Only one panel is active at a time.
        LevelMenu.gameObject.SetActive(i == levelsSelector);
        LocationsMenu.gameObject.SetActive(i == locationsSelector);
        MainMenu.gameObject.SetActive(i == mainMenuSelector);
    }

    void LoadPlayerData() 
    { 
        //загружаем данные о прогрессе
        for (int i = 0; i < locationButtons.Length; i++)
        {
            //определяем количество открытых уровней
            if (PlayerPrefs.HasKey("LevelCurrent" + i))
            {
                // A missing key leaves the 0 from the fresh array. Score, GAMEMODE and Location
                // keep their earlier values when their keys are absent.
                playerInfo.LevelsCurrent[i] = PlayerPrefs.GetInt("LevelCurrent" + i);
            }

            //определяем количество выигранных уровней
            if (PlayerPrefs.HasKey("LevelEnded" + i))
            {
                playerInfo.LevelsEnded[i] = PlayerPrefs.GetInt("LevelEnded" + i);
            }
            else
            {
                playerInfo.LevelsEnded[i] = 0;
            }
        }

        if (PlayerPrefs.HasKey("Score"))
        {
            playerInfo.Score = PlayerPrefs.GetInt("Score");
        }

        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
        }

        if (PlayerPrefs.HasKey("Location"))
        {
            playerInfo.Location = PlayerPrefs.GetInt("Location");
        }
    }

    public void SetGameMode(int mode)
    {
        playerInfo.GAMEMODE = mode;
    }

    public void SelectLocation(int locNum)
    {
        playerInfo.Location = locNum;
        UpdateStars(lvlButtons.Length);
    }

    void SavePlayerData() //сохраняем полученные данные
    {
        for (int i = 0; i < locationButtons.Length; i++)
        {
            PlayerPrefs.SetInt("LevelCurrent" + i, playerInfo.LevelsCurrent[i]);
            PlayerPrefs.SetInt("LevelEnded" + i, playerInfo.LevelsEnded[i]);
        }
        PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
        PlayerPrefs.SetInt("Location", playerInfo.Location);
    }

    public void LoadLevel(int levelID)
    { 
        int i = playerInfo.Location;

        // A level is playable up to one past the last finished level and within the location's
        // maximum. With 2 finished and a maximum of 5, level 3 loads but 4 does nothing.
        if (levelID <= playerInfo.LevelsEnded[i] + 1 && levelID <= playerInfo.LevelsMax[i])
        { 
            playerInfo.LevelsCurrent[i] = levelID;
            SavePlayerData();
            textLoading.GetComponent<Text>().enabled = true;
            textLoading.SetActive(true); 
            Debug.Log("Loading level " + levelID + " in location " + i);
            // The scene name is 1-based, so location 0 loads "level1".
            Application.LoadLevel("level" + (playerInfo.Location + 1)); 
        }
    }

    public void SwitchSurvival(bool on)
    {
        isSurvival = on;
    }

    public void LoadSurvival()
    {
        int i = playerInfo.Location;
        Debug.Log("SURVIVAL MODE ACTIVATED");
        // Survival stores 10 as the current level and skips the unlock check that LoadLevel makes.
        playerInfo.LevelsCurrent[i] = 10;
        SavePlayerData();
        textLoading.SetActive(true);
        Application.LoadLevel("game" + (playerInfo.Location + 1));
    }

    void UpdateStars(int n)
    {
        int i = playerInfo.Location;

        // With 2 levels finished and a maximum of 5, buttons 0 and 1 show stored stars, button 2
        // is the next playable one, and buttons 3 and up are locked.
        for (int j = 0; j < n; j++)
        {
            if ((j > playerInfo.LevelsEnded[i]) || (j >= playerInfo.LevelsMax[i])) //blocked-locked
            {
                lvlButtons[j].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
                lvlButtons[j].transform.FindChild("Text").gameObject.SetActive(false);
                lvlButtons[j].GetComponent<Image>().sprite = blocked;
            }
            else if (j == playerInfo.LevelsEnded[i])//unlocked, but not ended
            {
                lvlButtons[j].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
                lvlButtons[j].transform.FindChild("Text").gameObject.SetActive(true);
                lvlButtons[j].GetComponent<Image>().sprite = unlocked;
            }
            else //already ended level
            {
                int s = 0;
                // The key uses the location and the 1-based level number, so j 0 in location 0 reads
                // "lvl0_1". A missing key means 0.
                string key = "lvl" + i + "_" + (j + 1);

                if (PlayerPrefs.HasKey(key))
                {
                    s = PlayerPrefs.GetInt(key);
                }

                // A stored value outside 0 to 3 leaves the button's previous star sprite in place.
                if (s >= 0 && s < 4)
                {
                    lvlButtons[j].transform.FindChild("Image").GetComponent<Image>().sprite = star[s];
                }

                lvlButtons[j].transform.FindChild("Text").gameObject.SetActive(true);
                lvlButtons[j].GetComponent<Image>().sprite = unlocked;
            }
        }
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
