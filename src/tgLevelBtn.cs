using UnityEngine;
using UnityEngine.UI;


public class tgLevelBtn : MonoBehaviour
{
    public int nLevel;
    public Text text;
    public Sprite imgBtn;
    public Sprite imgBtnLocked;
    public GameObject[] stars;
    public GameObject[] starsLocked;

    /// <summary>
    /// The scene name is fixed as "Game" here, not taken from tgGame.strSceneGame.
    /// </summary>
    public void LoadLevel()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("levelCurrent", nLevel);
        Application.LoadLevel("Game");
    }
    
    /// <summary>
    /// -1 shows the locked sprite with no number and disables the Button. Any other value shows the
    /// level number. The first n stars are shown and the others show as locked.
    /// </summary>
    public void SetStars(int n)
    {
        Debug.Log("Level = " + nLevel);
        if (n == -1)
        {
            GetComponent<Image>().sprite = imgBtnLocked;
            text.text = string.Empty;
            GetComponent<Button>().enabled = false;
        }
        else
        {
            GetComponent<Image>().sprite = imgBtn;
            text.text = nLevel.ToString();
        }
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < n);
            starsLocked[i].SetActive(i >= n);
        }
    }
}
