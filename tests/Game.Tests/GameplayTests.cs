/*
 * Drives the in-game scripts of the Game scene and a few stand-alone components, building objects
 * through the Scenes helpers, advancing frames with Engine.Step and asserting on components,
 * PlayerPrefs and static fields. Each test calls Engine.Reset first and then sets the prefs and
 * statics it relies on before loading a scene. Trigger contacts come from Box, PlayerTo and Touch:
 * either the player is moved or a trigger box is dropped at its position, and one step lets the
 * physics report the overlap. Off builds inactive objects so a hierarchy can be fully wired before
 * activation wakes its scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class GameplayTests
{
    /// <summary>
    /// Marking the collider as a trigger lets overlaps register as trigger events without a
    /// physical push between the objects.
    /// </summary>
    static void Box(GameObject go, Vector3 at)
    {
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>
    /// Looked up by name on every access, so it only works once a loaded scene holds an object
    /// named PLAYER; GameObject.Find returns null otherwise and reading transform then throws.
    /// </summary>
    static Transform Player { get { return GameObject.Find("PLAYER").transform; } }

    /// <summary>
    /// x and y stay at zero and only z moves; the single step afterwards is what lets trigger enter
    /// and exit handlers run for the new position.
    /// </summary>
    static void PlayerTo(float z)
    {
        Player.position = new Vector3(0, 0, z);
        Engine.Step();
    }

    /// <summary>
    /// The new box sits exactly on the player, so the next step reports an overlap; the object name
    /// is the only thing that differs between calls, and it is what each test varies.
    /// </summary>
    static void Touch(string name)
    {
        Box(new GameObject(name), Player.position);
        Engine.Step();
    }

    /// <summary>
    /// Returned inactive so its components' startup code waits until the object or a parent is
    /// activated.
    /// </summary>
    static GameObject Off(string name, GameObject parent = null)
    {
        GameObject go = Scenes.Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void SignalsAndLimits_RedPassCostsAHundred()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Score", 1000);
        Control c = Play.Game();
        SemaforManager m = Object.FindObjectOfType<SemaforManager>();
        m.isGreen = false;
        // Setting timer to targTime1 makes the next step switch the light to green with the green
        // texture; targTime2 then switches it back to red.
        m.timer = m.targTime1;
        Engine.Step(); True(m.isGreen && m.mat.mainTexture == m.green);
        m.timer = m.targTime2;
        Engine.Step(); False(m.isGreen || m.mat.mainTexture != m.red);
        c.SemaforAtt.enabled = false;
        // At z 48 the warning is up; moving on to 52 on red hides it and takes 100 from the 1000
        // saved score, leaving 900 with the penalty text.
        PlayerTo(48); True(c.SemaforAtt.enabled);
        PlayerTo(52); False(c.SemaforAtt.enabled);
        Equal(900, Control.score);
        Equal("semafor\npenalty", c.scoreTextpenalty.text);
        // The light is put back to green before the same approach is repeated, so this crossing
        // must show no warning and cost nothing.
        m.timer = m.targTime1;
        PlayerTo(48); False(c.SemaforAtt.enabled);
        PlayerTo(52); Equal(900, Control.score);
    }

    [Fact]
    public void LimitZoneCapsSpeedAndOverLimitCosts()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Score", 1000);
        Control c = Play.Game();
        c.enginepower = 0;
        cupofspeed zone = Scenes.Add<cupofspeed>(null, "Limit");
        // Only the 40 entry shows up in the sign text and the resulting cap; time 0.5 is the delay
        // before the cap takes hold.
        zone.speedmax = new float[] { 0, 40 }; zone.time = 0.5f;
        zone.engine = Scenes.Add<Image>(null, "Sign");
        zone.limitimage = new[] { new Sprite(), new Sprite() };
        Box(zone.gameObject, Player.position);
        Engine.Step(); True(c.SpeedLimit.enabled && zone.engine.enabled);
        Equal("Speed limit: \n40 km/h", c.SpeedLimit.text);
        // The cap is not applied on the entry frame: speedmax keeps 300 first and reaches 40
        // within 30 more steps, which is half a second at the 60 steps per second Play.Game uses
        // for its one-second setup.
        Equal(300f, Train.Instance.speedmax);
        Engine.Step(30); Equal(40f, Train.Instance.speedmax);
        c.AccelerationSlider.value = 1;
        // Both the slider and the car's lerp values are set so the train is over 40 immediately
        // rather than after it speeds up.
        c.accelerationT = c.trainCar.speedLerpN = 1;
        Engine.Step(); Equal("speed limit penalty", c.scoreTextpenalty.text);
        // The deduction is not immediate; up to 400 frames are allowed, and exactly one 100-point
        // charge is expected by then.
        True(Play.Until(() => Control.score < 1000, 400));
        Equal(900, Control.score);
    }

    [Fact]
    public void OverspeedWarnsThenLosesEngineToMenu3()
    {
        Engine.Reset();
        Control c = Play.Game();
        ControlAddon a = Object.FindObjectOfType<ControlAddon>();
        bool built = false;
        Engine.Scene("Menu3", () => built = true);
        // enginepower is cleared so only the slider value of 25 decides the speed.
        c.enginepower = 0;
        c.AccelerationSlider.value = 25;
        c.accelerationT = c.trainCar.speedLerpN = 25;
        float start = Time.time;
        // The warning image is on after 5 frames and off after 17, so it does not stay lit for the
        // whole overspeed.
        Engine.Step(5); True(a.engine.enabled);
        Engine.Step(12); False(a.engine.enabled);
        True(Play.Until(() => c.Pause, 520));
        // Time.time is measured from just before the speed was raised, leaving a tenth of a second
        // of slack around ten seconds.
        InRange(Time.time - start, 10f, 10.1f);
        True(a.engineFailed.enabled && Time.timeScale == 0);
        // Menu3 is built only on the 65th frame after the pause, while timeScale is still 0, so
        // this wait keeps running when scaled time is frozen; the callback registered with
        // Engine.Scene is how the load is seen.
        Engine.Step(64); False(built);
        Engine.Step(); True(built && Application.loadedLevelName == "Menu3");
    }

    [Fact]
    public void CabinAndView_CameraButtonTogglesCabin()
    {
        Engine.Reset();
        Control c = Play.Game();
        Halo halo = Scenes.Add<Halo>(null, "Lamp"); halo.enabled = false;
        LightsCabinCheck lights = Scenes.Add<LightsCabinCheck>(null, "Lights");
        // The lights script ties the halo to whichever cabin panel is showing, so the halo follows
        // every camera switch below.
        lights.haloObject = halo.gameObject; lights.inCabinPanel = c.Cabin; lights.outCabinPanel = c.cabinOut;
        Engine.Step(); True(c.Cabin.activeSelf && halo.enabled);
        c.CameraButton();
        Engine.Step(); False(c.Cabin.activeSelf || halo.enabled || !c.cabinOut.activeSelf);
        Equal(0, c.camN);
        // The precision argument compares the values rounded to two decimal places.
        Equal(10.26f, c.cam.transform.localPosition.x, 2);
        c.CameraButton();
        Engine.Step(); True(c.Cabin.activeSelf && halo.enabled && !c.cabinOut.activeSelf);
        // camN goes 0 then 1 across two presses, so each press moves to the other view.
        Equal(1, c.camN);
        c.Toot = new AudioClip(); c.TootButton();
        Same(c.Toot, c.snd1.clip);
    }

    [Fact]
    public void MapAndSideTriggers()
    {
        Engine.Reset();
        // Global.right is set before the scene loads so the starting side is known.
        Global.right = true;
        Play.Game();
        MapStation map = Scenes.Add<MapStation>(null, "Map");
        map.mapBack = new GameObject("Back"); map.mapForw = new GameObject("Forw");
        Touch("MapInvertBack"); False(Control.forward || map.mapForw.activeSelf);
        True(map.mapBack.activeSelf);
        Touch("MapInvertForw"); True(Control.forward && map.mapForw.activeSelf);
        False(map.mapBack.activeSelf);
        // Covers both travel directions; with Global.reverse set, BOOLR and BOOLL swap which value
        // of Global.right they leave.
        foreach (bool back in new[] { true, false })
        {
            Global.reverse = back;
            Touch("BOOLR"); Equal(!back, Global.right);
            Touch("BOOLL"); Equal(back, Global.right);
        }
    }

    [Fact]
    public void Pause_StopsResumesAdsEverySecond()
    {
        Engine.Reset();
        Control c = Play.Game();
        AudioSource hum = Train.Instance.GetComponent<AudioSource>();
        // Play.Output captures console text during each pause so the ad message can be checked per
        // call.
        string first = Play.Output(c.PauseCall);
        True(c.Pause && c.PauseScreen.activeSelf && Time.timeScale == 0);
        False(c.GameScreen.activeSelf || hum.enabled);
        c.Resume();
        False(c.Pause || c.PauseScreen.activeSelf);
        True(c.GameScreen.activeSelf && hum.enabled && Time.timeScale == 1);
        string second = Play.Output(c.PauseCall);
        c.Resume();
        string third = Play.Output(c.PauseCall);
        // Of three pauses only the second prints the ad message, so ads come on every second pause
        // rather than each one.
        DoesNotContain("Show ADS", first + third);
        Contains("Show ADS", second);
    }

    [Fact]
    public void ReplayQuitAndMenuPause()
    {
        Engine.Reset();
        Control c = Play.Game();
        // ReplayButton restores timeScale at once, before the reload has happened.
        c.PauseCall(); c.ReplayButton();
        Equal(1f, Time.timeScale);
        // c == null is Unity's check for a destroyed object: the reload destroys the old Control,
        // and two steps are enough for the new Game scene.
        Engine.Step(2); True(c == null && Application.loadedLevelName == "Game");
        // The static Control.control now refers to the instance in the reloaded scene, not the
        // destroyed one.
        Control.control.PauseCall();
        Control.control.QuitButton();
        True(Time.timeScale == 1 && Application.loadedLevelName == "Menu");
        tgGame g = Play.MainMenu();
        g.btnPauseOnOff(true);
        True(Time.timeScale == 0 && g.popupPause.activeSelf);
        g.btnPauseOnOff(false);
        False(Time.timeScale == 0 || g.popupPause.activeSelf);
    }

    [Fact]
    public void ScoreAndCapacity_PopupsFadeScoreSaved()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Score", 500);
        Control c = Play.Game();
        Equal("Score: \n500", c.scoreText.text);
        Control.AddScore(-100); Control.ChangeCapacity(2);
        True(c.scoreText.text == "Score: \n400" && PlayerPrefs.GetInt("Score") == 400);
        // The three popups read "-100", "penalty" and "+2", joined here with spaces.
        Equal("-100 penalty +2", c.scoreTextadd.text + " " + c.scoreTextpenalty.text + " " + c.CapacityChange.text);
        // 110 frames in, both popups are partly faded with alpha between 0.7 and 0.9; by 155
        // frames the score popup is gone and the other texts are cleared.
        Engine.Step(110); InRange(c.scoreTextadd.color.a, 0.7f, 0.9f);
        InRange(c.CapacityChange.color.a, 0.7f, 0.9f);
        Engine.Step(45); True(c.scoreTextadd.color.a <= 0);
        Equal("", c.scoreTextpenalty.text + c.CapacityChange.text);
    }

    [Fact]
    public void ScoreCapacityFloorsAndPopupSum()
    {
        Engine.Reset();
        Control c = Play.Game();
        // Changes arriving while the popup is still showing add up: 100 then 50 shows "+150".
        Control.AddScore(100); Control.AddScore(50);
        Equal("+150", c.scoreTextadd.text);
        // After 155 frames the popup has expired, so the next change starts a fresh "+20".
        Engine.Step(155); Control.AddScore(20);
        Equal("+20", c.scoreTextadd.text);
        // The popup shows the requested -500, while the score 100 + 50 + 20 = 170 minus 500 is
        // held at 0 both in memory and in PlayerPrefs.
        Control.AddScore(-500);
        Equal("-500", c.scoreTextadd.text);
        True(Control.score == 0 && PlayerPrefs.GetInt("Score") == 0);
        Train.Instance.CurrCapacity = 3;
        // Capacity 3 minus 5 is held at 0, and the popup for a drop reads " out-5".
        Control.ChangeCapacity(-5);
        Equal(" out-5", c.CapacityChange.text);
        Equal(0f, Train.Instance.CurrCapacity);
        Control.ChangeCapacity(5);
        Equal("+5", c.CapacityChange.text);
        Equal("Capacity:\n5 / " + Train.Instance.Capacity, c.Capacity.text);
    }

    [Fact]
    public void TextHiderFadesAndClears()
    {
        Engine.Reset();
        Text t = Scenes.Add<Text>(null, "Hint");
        t.text = "Hello";
        // waitTime 1 keeps the text fully opaque for the first 50 frames; it is half faded by 75
        // and emptied by 105, with the text itself kept until the fade ends.
        t.gameObject.AddComponent<TextHider>().waitTime = 1;
        Engine.Step(50); True(t.color.a >= 1);
        Engine.Step(25); InRange(t.color.a, 0.3f, 0.7f);
        Equal("Hello", t.text);
        Engine.Step(30); Equal("", t.text);
    }

    [Fact]
    public void TextDuplicatorCopies()
    {
        Engine.Reset();
        GameObject from = new GameObject("From"), to = new GameObject("To");
        Text a = Scenes.Add<Text>(from, "A"), b = Scenes.Add<Text>(from, "B");
        Text ta = Scenes.Add<Text>(to, "A"), tb = Scenes.Add<Text>(to, "B");
        // b starts disabled so the copy of the enabled flag can be checked alongside the text.
        a.text = "Score"; b.enabled = false;
        to.AddComponent<TextDuplicator>().from = from;
        Engine.Step(); True(ta.text == "Score" && ta.enabled && !tb.enabled);
        // The second step picks up changes made after the first copy, so copying repeats every
        // frame rather than once.
        b.enabled = true; b.text = "Go";
        Engine.Step(); True(tb.enabled && tb.text == "Go");
    }

    [Fact]
    public void Loading_BatchesWithProgressThenGame()
    {
        Engine.Reset();
        // Loading and Prefabs start inactive so the prefab world never runs in place and the
        // loader starts only once the hierarchy is wired.
        GameObject root = Off("Loading"), prefabs = Off("Prefabs", root);
        Camera cam = Scenes.Add<Camera>(root, "Main Camera"); cam.tag = "MainCamera";
        Transform rock = Scenes.Obj("Rock", prefabs).transform;
        GameObject world = Scenes.Obj("World", prefabs);
        // Two parts with 1000 and 3 children give the loader 1003 children to spawn in batches.
        foreach (int n in new[] { 1000, 3 })
        {
            ParentManager part = Scenes.Add<ParentManager>(world, "Part" + n);
            part.childsInfo = new ParentManager.ChildInfo[n];
            for (int i = 0; i < n; i++)
                part.childsInfo[i] = new ParentManager.ChildInfo { prefab = rock, position = new Vector3(i, 0, 0), scale = new Vector3(1, 1, 1) };
        }
        LoadingManager lm = Scenes.Add<LoadingManager>(root, "Loader");
        lm.genericBase = world;
        lm.panelLoading = Off("Panel", root);
        lm.txtLoading = Scenes.Add<Text>(root, "Dots");
        lm.loadingProgress = Scenes.Add<Image>(root, "Bar");
        lm.finallyGame = Off("Game", root);
        root.SetActive(true);
        True(lm.panelLoading.activeSelf && lm.loadingProgress.fillAmount == 0 && lm.txtLoading.text == "LOADING");
        bool dots = false;
        float last = 0;
        // At most 30 frames are allowed for all 1003 children, so spawning must proceed in large
        // batches; each frame the bar may only grow, and the dot animation must show at least
        // once.
        for (int f = 0; f < 30 && !lm.finallyGame.activeSelf; f++)
        {
            Engine.Step(); True(lm.loadingProgress.fillAmount >= last);
            last = lm.loadingProgress.fillAmount;
            dots |= lm.txtLoading.text == "LOADING.";
        }
        True(lm.finallyGame.activeSelf && dots);
        // The last value the bar shows is 1003 of 1004 units, one more unit than the 1003
        // children.
        Equal(1003f / 1004, last, 4);
        // Once the game object is active the loader and the loading camera are both turned off.
        False(lm.gameObject.activeSelf || cam.gameObject.activeSelf);
        // The clone keeps the part's name, and each child sits at the position its ChildInfo gave,
        // so child 7 is at x 7.
        Transform built = GameObject.Find("World(Clone)/Part1000").transform;
        True(built.childCount == 1000 && built.GetChild(7).localPosition.x == 7);
    }

    [Fact]
    public void FakeLoadingToMainMenu()
    {
        Engine.Reset();
        // timeScale starts at 0 to show that adding the splash script sets it back to 1 at once.
        Time.timeScale = 0;
        Scenes.Add<tgFakeLoading>(null, "Splash").fakeLoadingTime = 1;
        Equal(1f, Time.timeScale);
        // With fakeLoadingTime 1 nothing is loaded by frame 45, and MainMenu is loaded by frame
        // 55.
        Engine.Step(45); Equal("", Application.loadedLevelName);
        Engine.Step(10); Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void WorldInitAndInitiateClone()
    {
        Engine.Reset();
        GameObject root = Off("Root"), prefabs = Off("Prefabs", root);
        GameObject depot = Scenes.Obj("Depot", prefabs, tag: "Depot");
        WorldInit w = Scenes.Add<WorldInit>(root, "World");
        // The null entry in prefabs is passed over without stopping the other spawn.
        w.prefabs = new[] { depot, null };
        Scenes.Add<initiate>(root, "Spawner").prefab = depot;
        root.SetActive(true);
        // Two active Depot-tagged objects exist, one of them keeping the plain name; the prefab
        // under the inactive holder is not counted because tag and name lookups skip inactive
        // objects.
        Equal(2, GameObject.FindGameObjectsWithTag("Depot").Length);
        True(GameObject.Find("Depot") && GameObject.Find("Depot(Clone)"));
        // After one step the WorldInit component is gone while its World object stays in place.
        Engine.Step(); True(w == null && GameObject.Find("Root/World"));
    }

    [Fact]
    public void RespawnAndUpdater()
    {
        Engine.Reset();
        respawn.update = false;
        GameObject root = Off("Root"), proto = Off("Prefabs", root);
        // The old Stations group is active in the scene before the root wakes, so the Updater's
        // first scan finds its single Station.
        GameObject old = Scenes.Obj("Stations", null, tag: "Stations");
        Scenes.Obj("Station", old, tag: "Station");
        Updater u = Scenes.Add<Updater>(root, "Updater");
        respawn r = Scenes.Add<respawn>(root, "Respawn");
        // The replacement Stations prototype sits under the inactive Prefabs holder, so it is
        // invisible to the tag lookups until cloned.
        r.prefab = proto = Scenes.Obj("Stations", proto, tag: "Stations");
        Scenes.Obj("Station", proto, tag: "Station");
        // The respawn trigger starts at z 100, away from the player, so nothing fires until it is
        // moved onto the player.
        Box(r.gameObject, new Vector3(0, 0, 100));
        Scenes.Obj("PLAYER", root).AddComponent<BoxCollider>();
        root.SetActive(true);
        Engine.Step(); Single(u.station);
        r.transform.position = Vector3.zero;
        Engine.Step();
        GameObject fresh = GameObject.FindGameObjectWithTag("Stations");
        // Touching the player replaces the old group with a clone and leaves respawn.update false;
        // the Updater's list then holds the clone's Station.
        True(old == null && fresh.name == "Stations(Clone)" && !respawn.update);
        Contains(fresh.transform.GetChild(0).gameObject, u.station);
    }
}
