/*
 * Watches the engine car's speed every frame and ends the run with a failure screen on sustained
 * overspeed or on the outcome of a station stop. Awake stores this instance in a static field so
 * GetSpeed can read the speed without a reference. Update runs the speed and station checks until
 * Lose clears myUpdate. Lose then freezes time and starts a frame counter that returns to the menu
 * scene.
 */
using UnityEngine;

public class ControlAddon : MonoBehaviour {

    public SpriteRenderer engine;
    public Renderer engineFailed;
    public Renderer stationFailed;
    public Renderer stopFailed;
    public Renderer doorFailed;

    private trainCar trainCar;

    void Awake()
    {
        cA = this;
        // When several cars have the engine flag, the last one found wins. If none does, trainCar
        // stays null.
        trainCar[] cars =  FindObjectsOfType<trainCar>();
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].engine)
                this.trainCar = cars[i];
        }
        tempMinSpeed = 5.0f;
    }

    static ControlAddon cA;
    public static float GetSpeed()
    {
        return cA.trainCar.speedLerpN;
    }

    bool myUpdate = true;
    bool timerSart = false;
    int timerDelay;
    
    void Update()
    {
        // Time.timeScale is 0 after Lose, so this counts rendered frames rather than seconds: 65
        // frames after the failure, time is restored and the menu scene loads.
        if (timerSart)
        {
            timerDelay++;

            if (timerDelay == 65)
            {
                Time.timeScale = 1.0f;
                Application.LoadLevel("Menu3");
            }
        }

        if (myUpdate)
        {
            ControlSpeed();
            ControlStation();
        }
    }

    public float warnSpeedTime = 0.0f;
    public int signWarn = 0;
   

    public float tempMinSpeed = 5.0f;

    public void Lose(string type)
    {
        myUpdate = false;

        timerSart = true;

        if (type == "Engine")
            this.engineFailed.enabled = true;

        if (type == "Station")
            this.stationFailed.enabled = true;

        if (type == "Semafor")
            this.stopFailed.enabled = true;

        if (type == "Door")
            this.doorFailed.enabled = true;
        

        Control.control.Pause = true;
        Control.control.screenFader.fadeState = ScreenFader.FadeState.Pausa;
        GameObject.FindObjectOfType<Train>().GetComponent<AudioSource>().enabled = false;
        Time.timeScale = 0.0f;
    }
    void ControlSpeed()
    {
        // Above 20, the speed feeds an overspeed timer and blinks the engine sprite. It is on for
        // counts 1 to 14, unchanged at 15, off from 16 to 29, and the count wraps at 30.
        if (this.trainCar.speedLerpN > 20.0f)
        {
            warnSpeedTime += Time.deltaTime;

            signWarn++;

            if (signWarn < 15)
                engine.enabled = true;

            if (signWarn > 15)
                engine.enabled = false;

            if (signWarn == 30)
                signWarn = 0;

            // The timer is only cleared below 0.15, so dropping to 10 and speeding up again keeps
            // adding to it until it passes 10 seconds.
            if (warnSpeedTime > 10.0f)
            {
                Lose("Engine");
           }

        }
        if (this.trainCar.speedLerpN < 0.15f)
        {
            warnSpeedTime = 0.0f;
            signWarn = 0;
        }
    }
    void ControlStation()
    {
        // While the station flag is set, the lowest speed seen is recorded.
        if (Control.Stantion == true)
        {
            if (tempMinSpeed > this.trainCar.speedLerpN)
                tempMinSpeed = this.trainCar.speedLerpN;
        }
        else
        {
            // After the flag clears, a recorded minimum below 5 is judged once and reset to 5. A
            // minimum of 3 calls Lose("Station"), a minimum of -3 passes, and a train that never
            // went below 5 is not checked.
            if (tempMinSpeed < 5.0f)
            {
                if (tempMinSpeed > -2.49f)
                {
                    Lose("Station");
                }
                tempMinSpeed = 5.0f;
                
            }
        }
    }
}
