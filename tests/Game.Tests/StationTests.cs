/*
 * Drives the game through station stops and passenger handling, checking the scene state, score,
 * capacity and UI text that result. Every test calls Engine.Reset first and then Play.Game(1) or
 * builds its own objects, so no test relies on another's leftovers. Time moves forward only
 * through Engine.Step and Play.Until, which steps until a condition holds or a limit runs out and
 * returns whether it held. The Arrive and Stop helpers are used in that order: one brings the
 * train into the station and the other brakes it to a standstill.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StationTests
{
    /// <summary>
    /// The station under test is whichever object StationActivator currently holds, so it follows
    /// the game rather than a fixed scene object.
    /// </summary>
    static GameObject Station() { return Object.FindObjectOfType<StationActivator>().CurrentStation; }

    static AI[] Passengers() { return Station().GetComponentsInChildren<AI>(); }

    /// <summary>
    /// Positions are compared within 0.01 units, because floats set through transforms seldom match
    /// exactly.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

    /// <summary>Drives into the station; returns what the scripts wrote on the way.</summary>
    static string Arrive(Control c)
    {
        // Only the inside acceleration slider is used for arriving; the OUT sliders are used for
        // stopping and leaving.
        c.AccelerationSlider.value = 2;
        return Play.Output(() => Assert.True(Play.Until(() => Control.Stantion, 1000)));
    }

    static void Stop(Control c)
    {
        // Stopping is done with the OUT sliders, and the wait ends once speedLerpN has come down
        // to -2.5 or below.
        c.AccelerationSliderOUT.value = -2.5f;
        c.BreackSliderOUT.value = 5;
        Assert.True(Play.Until(() => c.trainCar.speedLerpN <= -2.5f, 400));
    }

    [Fact]
    public void StationStop()
    {
        Engine.Reset();
        // The score is read from PlayerPrefs, so it is seeded here before the game starts.
        PlayerPrefs.SetInt("Score", 1000);
        Control c = Play.Game(1);
        GameObject station = Station();
        // Before arrival, the station object exists but is inactive.
        Assert.False(station.activeSelf);

        Assert.Contains("Flurry event: Station Arrive = 1", Arrive(c));
        Assert.True(station.activeSelf);
        Assert.True(c.openDoor.enabled && c.cabinOut.activeSelf);
        Assert.False(c.Cabin.activeSelf);
        Assert.Equal(3, c.camST.Length);
        Assert.All(c.camST, cam => Assert.Equal("camst", cam.tag));
        Assert.True(Near(c.camST[0].transform.position, c.cam.transform.position));

        Stop(c);
        Assert.Equal(0, Train.Instance.speed);
        // Capacity is raised to 30 before the doors open so that there are riders to leave; the
        // test then expects 4 to 18 of them to get off.
        Train.Instance.CurrCapacity = 30;
        c.OpenDoor();
        Assert.True(Control.Butt_door);
        Assert.False(c.opedDoorsInCabin.activeSelf);
        PassengerSpawn[] leaving = Object.FindObjectsOfType<PassengerSpawn>();
        Assert.Equal(2, leaving.Length);
        foreach (GameObject spawn in c.spawn)
            Assert.Contains(leaving, l => l.name == "peoples(Clone)" && Near(l.transform.position, spawn.transform.position));
        Assert.InRange(30 - Train.Instance.CurrCapacity, 4, 18);
        Assert.StartsWith(" out-", c.CapacityChange.text);
        Assert.Equal("Capacity:\n" + Train.Instance.CurrCapacity + " / 5", c.Capacity.text);

        c.OpenDoor();
        Assert.False(Control.Butt_door);
        c.BreackSliderOUT.value = 0;
        c.AccelerationSliderOUT.value = 2;
        // Leaving with the doors closed after a full stop should cost nothing: the score stays
        // 1000, no failure panel shows and time runs at normal speed.
        Assert.True(Play.Until(() => !Control.Stantion, 1600));
        Engine.Step();
        Assert.False(station.activeSelf);
        Assert.False(c.openDoor.enabled);
        Assert.True(c.Cabin.activeSelf);
        Assert.Equal(1000, Control.score);
        Assert.False(Object.FindObjectOfType<ControlAddon>().stationFailed.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DoorsOpenWhileMovingCostFiveHundredOnceAndDeactivateShowsThemClosed()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Score", 1000);
        Control c = Play.Game(1);
        Arrive(c);
        // The doors open without a call to Stop, so the train is still moving.
        c.OpenDoor();
        Engine.Step();
        Assert.Equal(500, Control.score);
        Assert.Equal("open door penalty", c.scoreTextpenalty.text);
        // A further 100 steps leave the score at 500, so the 500 penalty is charged only once.
        Engine.Step(100);
        Assert.Equal(500, Control.score);

        c.DeactivateStation();
        Assert.False(Control.Butt_door);
        Assert.True(c.opedDoorsInCabin.activeSelf);
        Assert.False(c.closeDoorsInCabin.activeSelf);
        Assert.False(c.openDoor.enabled);
        Assert.Equal(500, Control.score);
    }

    [Fact]
    public void PassingThroughWithoutStoppingCostsSkippedStationAndLosesStation()
    {
        Engine.Reset();
        // Starting from 2000, driving through without stopping should leave 1000, show the
        // skipped-station text, pause the game and set timeScale to 0.
        PlayerPrefs.SetInt("Score", 2000);
        Control c = Play.Game(1);
        Arrive(c);
        Assert.True(Play.Until(() => !Control.Stantion, 1500));
        Assert.Equal(1000, Control.score);
        Assert.Equal("skipped station penalty", c.scoreTextpenalty.text);
        Assert.True(Object.FindObjectOfType<ControlAddon>().stationFailed.enabled);
        Assert.True(c.Pause);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Boarding()
    {
        Engine.Reset();
        Control c = Play.Game(1);
        Arrive(c);
        Engine.Step();
        AI[] people = Passengers();
        Assert.Equal(3, people.Length);
        Assert.All(people, p => Assert.Equal("Passenger(Clone)", p.name));
        Assert.Null(Station().transform.Find("PassengerPoint0"));

        Stop(c);
        // All three passengers wait at x 2.5 until the doors open; afterwards each one walks
        // toward an exit object tagged Point and lines up with it on z.
        Assert.All(people, p => Assert.Equal(2.5f, p.transform.position.x));
        c.OpenDoor();
        Engine.Step(50);
        foreach (AI p in people)
        {
            Assert.Equal("Point", p.exitObj.tag);
            Assert.Equal(p.exitObj.transform.position.z, p.transform.position.z, 3);
            Assert.True(p.transform.position.x < 2.4f);
        }
        Assert.True(Play.Until(() => Passengers().Length == 0, 600));
        Assert.Equal(3f, Train.Instance.CurrCapacity);
        // Three boardings give capacity 3 and a score of 60, or 20 per passenger.
        Assert.Equal(60, Control.score);
    }

    [Fact]
    public void BoardingTakesSeatsOnlyWhileThereIsRoom()
    {
        Engine.Reset();
        Control c = Play.Game(1);
        Arrive(c);
        Stop(c);
        c.OpenDoor();
        // Capacity 5 is set after the doors open. Nobody boards in 60 steps, and the score stays
        // 0.
        Train.Instance.CurrCapacity = 5;
        Engine.Step(60);
        Assert.Equal(3, Passengers().Length);
        Assert.All(Passengers(), p => Assert.Equal(2.5f, p.transform.position.x));
        Assert.Equal(0, Control.score);

        Train.Instance.CurrCapacity = 4;
        Assert.True(Play.Until(() => Passengers().Length == 0, 600));
        // After capacity drops to 4, every passenger leaves the station, but capacity rises only
        // to 5 and the score only to 20.
        Assert.Equal(5f, Train.Instance.CurrCapacity);
        Assert.Equal(20, Control.score);
    }

    [Fact]
    public void TriggerPeopleSwitchesAStationsPeopleOffAndOn()
    {
        Engine.Reset();
        Play.Game(1);
        GameObject root = Scenes.Obj("Station2", null, 100);
        // The root is deactivated before PeopleSpawn is added. Its Awake and OnEnable then wait
        // for SetActive(true), which gives time to assign the prefabs first.
        root.SetActive(false);
        PeopleSpawn people = root.AddComponent<PeopleSpawn>();
        people.prefabs = people.specialPrefabs = Station().GetComponent<PeopleSpawn>().prefabs;
        // Each Point child carries an AI, so peopleScr is expected to hold two entries, both
        // inactive at first.
        for (int i = 0; i < 2; i++) Scenes.Obj("Point" + i, root, 100, i).AddComponent<AI>();
        TriggerPeople on = Trigger(people, true, 110), off = Trigger(people, false, 120);
        root.SetActive(true);
        Engine.Step();
        Assert.Equal(2, people.peopleScr.Length);
        Assert.All(people.peopleScr, p => Assert.False(p.gameObject.activeSelf));

        GameObject walker = Scenes.Obj("Walker", null, 200);
        // The walker needs a collider of its own to set off the trigger colliders it is moved
        // onto.
        walker.AddComponent<BoxCollider>();
        walker.transform.position = on.transform.position;
        Engine.Step();
        Assert.All(people.peopleScr, p => Assert.True(p.gameObject.activeSelf));
        walker.transform.position = off.transform.position;
        Engine.Step();
        Assert.All(people.peopleScr, p => Assert.False(p.gameObject.activeSelf));
    }

    static TriggerPeople Trigger(PeopleSpawn people, bool on, float x)
    {
        TriggerPeople t = Scenes.Obj("Trigger", null, x).AddComponent<TriggerPeople>();
        // TriggerPeople reacts through trigger callbacks, so its collider is marked as a trigger.
        t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        t.pS = people;
        t.on = on;
        return t;
    }

    [Fact]
    public void RespavnRespawnsOnePassengerOnceThePlayerIsFar()
    {
        Engine.Reset();
        Play.Game(1);
        // Respavn loads its object by name from Resources, so a real passenger prefab is
        // registered under that name first.
        Resources.Add("Passenger", Station().GetComponent<PeopleSpawn>().prefabs[0]);
        GameObject spot = Scenes.Obj("Respavn", null, 0, 50);
        Respavn respavn = spot.AddComponent<Respavn>();
        respavn.objname = "Passenger";
        respavn.reP = new Vector3(3, 0, 7);
        respavn.reR = new Vector3(0, 90, 0);
        respavn.tempExitObj = Scenes.Obj("Exit", null, 7).transform;
        Engine.Step(5);
        // While the spot stays close, nothing spawns.
        Assert.Empty(Object.FindObjectsOfType<AI>());

        spot.transform.position = new Vector3(0, 0, 200);
        Engine.Step();
        AI[] made = Object.FindObjectsOfType<AI>();
        Assert.Single(made);
        Assert.Equal("Passenger", made[0].name);
        Assert.True(Near(new Vector3(3, 0, 7), made[0].transform.position));
        Assert.Equal(90f, made[0].transform.eulerAngles.y, 2);
        // A destroyed Unity object compares equal to null, which shows that Respavn removes itself
        // after spawning once; more steps bring no second passenger.
        Assert.True(spot == null);
        Engine.Step(5);
        Assert.Single(Object.FindObjectsOfType<AI>());
    }

    [Fact]
    public void LeavingPassengers()
    {
        Engine.Reset();
        Control c = Play.Game(1);
        // An exit trigger is placed where the leaving passengers walk; one of them is expected to
        // stop near z 30 with its animator switch at 1.
        Scenes.Obj("Exit", null, -1, 28, "botout").AddComponent<BoxCollider>().isTrigger = true;
        c.OpenDoor();
        Engine.Step();
        botout[] walkers = Object.FindObjectsOfType<botout>();
        Assert.Equal(2, walkers.Length);
        Assert.All(walkers, w => Assert.Equal("LeavingPassenger(Clone)", w.name));
        Assert.All(Object.FindObjectsOfType<PassengerSpawn>(), s => Assert.Null(s.transform.Find("Marker")));
        // The two leaving walkers appear at z 29 and 31 after rounding, sorted so that spawn order
        // does not matter.
        Assert.Equal(new[] { 29f, 31f }, walkers.Select(w => (float)System.Math.Round(w.transform.position.z)).OrderBy(z => z));

        Assert.True(Play.Until(() => Object.FindObjectsOfType<botout>().Length == 1, 200));
        botout last = Object.FindObjectOfType<botout>();
        Assert.InRange(last.transform.position.z, 29.5f, 30.8f);
        Assert.Equal(1, last.GetComponent<Animator>().GetInteger("switch"));

        c.AccelerationSlider.value = 2;
        // Once the train reaches speed 2, the remaining walker is removed within two steps.
        Assert.True(Play.Until(() => Train.Instance.speed >= 2, 300));
        Engine.Step(2);
        Assert.Empty(Object.FindObjectsOfType<botout>());
    }
}
