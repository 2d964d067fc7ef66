/*
 * Plays a scripted session on Engine. It resets Engine, registers the scenes and loads the menu.
 * It then calls buyUP(3) in the shop and starts location 0. Finally it sets the throttle and brake
 * sliders and the doors through one station stop and past the signal. StepUntil runs frames
 * between steps, and Show prints each result.
 */
using UnityEngine;

/// <summary>
/// The start: plays the main menu and one station of the game on the engine stand-in, as a
/// player would, printing what the scripts show after each step.
/// </summary>
public static class Program
{
    static void Show(string step)
    {
        string line = ">> [" + Application.loadedLevelName + "] " + step;
        if (Control.control)
            line += " | " + Control.control.scoreText.text + " | " + Control.control.Speed.text + " | " + Control.control.Capacity.text;
        else if (TrainSelect.Instance)
            line += " | score " + TrainSelect.Instance.Score.text + " | wagons " + TrainSelect.Instance.TrainsList.Count;
        System.Console.WriteLine(line.Replace("\n", " "));
    }

    /// <summary>
    /// Checks done before every frame and stops after limit frames either way, so a condition that
    /// never holds still ends; the caller is not told which happened.
    /// </summary>
    static void StepUntil(System.Func<bool> done, int limit = 5000)
    {
        for (int i = 0; i < limit && !done(); i++) Engine.Step();
    }

    public static void Main()
    {
        Engine.Reset();
        Scenes.Register();
        // Engine builds the level in the EndOfFrame of the next Step, so one frame must run before
        // Show.
        Application.LoadLevel("MainMenu");
        Engine.Step();
        Show("main menu loaded");

        tgGame menu = Object.FindObjectOfType<tgGame>();
        menu.btnStart();
        Engine.Step();
        Show("shop opened");
        // Index 3 is the fourth entry of the shop's slider, price and BuyUp arrays, which
        // Scenes.MainMenu orders speed, engine, brakes, wagons.
        TrainSelect.Instance.buyUP(3);
        Show("bought a wagon");
        menu.ShopNext();
        menu.SetLocation(0);
        menu.LocationNext();
        StepUntil(() => Control.control);
        Engine.Step(60);
        Show("game loaded");

        Control control = Control.control;
        trainCar player = control.trainCar;
        control.AccelerationSlider.value = 2;
        StepUntil(() => Control.Stantion);
        Show("throttle at 2, station reached");
        // These are the minimum of ThrottleOut and the maximum of BrakeOut as Scenes.Game sets
        // their ranges.
        control.AccelerationSliderOUT.value = -2.5f;
        control.BreackSliderOUT.value = 5;
        StepUntil(() => Train.Instance.speed == 0);
        Show("braked to a stop at z " + player.transform.position.z.ToString("F1"));
        control.OpenDoor();
        Engine.Step();
        Show("doors open, passengers leave: " + control.CapacityChange.text);
        StepUntil(() => Train.Instance.CurrCapacity >= Train.Instance.Capacity, 1500);
        Show("passengers boarded");
        control.OpenDoor();
        control.BreackSliderOUT.value = 0;
        control.AccelerationSliderOUT.value = 2;
        StepUntil(() => !Control.Stantion);
        Show("doors closed, left the station");
        // The engine car's size-1 trigger overlaps the size-1 SemaforPref box at z 52 only while
        // its z lies between 51 and 53, so beyond 53 they no longer touch.
        StepUntil(() => player.transform.position.z > 53);
        Show("passed the signal: " + control.scoreTextpenalty.text);
    }
}
