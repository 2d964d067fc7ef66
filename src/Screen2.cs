/*
 * Waits for the fader to reach InEnd, then loads the game scene chosen by the static mission
 * number, which the level menu sets.
 */
using UnityEngine;

public class Screen2 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;

    LevelContainer lC;
    public static int mission = 0;


    // Use this for initialization
    void Start()
    {
        lC = FindObjectOfType<LevelContainer>();
    }

    // Update is called once per frame
    void Update()
    {

        if (screenFader.fadeState == ScreenFader.FadeState.InEnd)
        {
            // Mission 0 loads nothing, and so does any value above 6; for example, mission 3 loads
            // "Game3".
            if (mission != 0)
            {
                if (mission == 1) { Application.LoadLevel("Game1"); }
                if (mission == 2) { Application.LoadLevel("Game2"); }
                if (mission == 3) { Application.LoadLevel("Game3"); }
                if (mission == 4) { Application.LoadLevel("Game4"); }
                if (mission == 5) { Application.LoadLevel("Game5"); }
                if (mission == 6) { Application.LoadLevel("Game6"); }
            }

        }
    }


}
