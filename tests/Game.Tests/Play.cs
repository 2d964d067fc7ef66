using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the example's scenes for a test, after Engine.Reset and the statics a scene reads.
/// </summary>
static class Play
{
    /// <summary>
    /// The game scene with that many wagons bought, after the cars' one-second setup; setup runs
    /// on the scene before that.
    /// </summary>
    public static Control Game(int wagons = 1, Action setup = null)
    {
        Global.TrainSelect = 0;
        Global.train[0].vagoncount = wagons;
        Load("Game");
        if (setup != null) setup();
        Engine.Step(60);
        return Control.control;
    }

    public static tgGame MainMenu()
    {
        Load("MainMenu");
        return UnityEngine.Object.FindObjectOfType<tgGame>();
    }

    static void Load(string scene)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Step();
    }

    /// <summary>Steps frames until done holds, at most limit frames; true if it came to hold.</summary>
    public static bool Until(Func<bool> done, int limit = 3000)
    {
        for (int i = 0; i < limit && !done(); i++) Engine.Step();
        return done();
    }

    /// <summary>What the scripts write to the console while act runs.</summary>
    public static string Output(Action act)
    {
        TextWriter was = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { act(); } finally { Console.SetOut(was); }
        return log.ToString();
    }
}
