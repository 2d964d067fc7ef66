/*
 * Covers the ad and reward scripts, the level menu, mission screens, small UI widgets, scene
 * upkeep scripts and text helpers, each test building only the objects it needs. O and A forward
 * to the Scenes helpers, Off deactivates and returns an object, Prefab parks a new object under
 * its own inactive holder so it stays out of lookups, and N fills an array from a factory. Shown
 * reads and clears the ad console text, so each check sees only messages written since the
 * previous one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class ServiceTests
{
    static GameObject O(string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged")
        => Scenes.Obj(name, parent, x, z, tag);
    static T A<T>(GameObject parent, string name) where T : Component, new() => Scenes.Add<T>(parent, name);
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static GameObject Prefab(string name) => O(name, Off(O("Prefabs")));
    static T[] N<T>(int n, System.Func<T> make) => Enumerable.Range(0, n).Select(i => make()).ToArray();
    static string Loaded => Application.loadedLevelName;
    static int Get(string key) => PlayerPrefs.GetInt(key);
    static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);
    /// <summary>
    /// Clearing the text means a later call only reports ads shown after this one.
    /// </summary>
    static bool Shown(Text c) { bool h = c.text == "Ads Hide"; c.text = ""; return h; }

    [Fact]
    public void InterstitialsShowOnTimeAfterDelayAndOnCall()
    {
        Engine.Reset();
        // The static counter is reset so earlier pauses do not change which call shows an ad.
        ShowAdsEverySecondOnEnable.adsCounter = 0;
        var c = A<Text>(null, "GBNHZConsole");
        var ads = Off(O("Ads")).AddComponent<GBNHZshow>();
        ads.updatetime = 10;
        (ads.adsWithDelay = Prefab("Delay")).AddComponent<AdsWithDelay>();
        // The null entry is skipped and the ads object is switched on, which shows an ad within
        // two frames.
        A<AdsActivator>(null, "Activator").ads = new[] { null, ads.gameObject };
        Engine.Step(2);
        True(Shown(c));
        // Time is frozen and the volume lowered to show the timed ad still comes and leaves volume
        // at 1 and timeScale at 0.
        Time.timeScale = 0; AudioListener.volume = 0.5f;
        // With updatetime 10 nothing shows in the first 480 frames, and the next ad arrives within
        // 40 more.
        Engine.Step(480);
        False(Shown(c));
        True(Play.Until(() => c.text != "", 40) && Shown(c) && Time.timeScale == 0 && AudioListener.volume == 1);
        Time.timeScale = 1;
        // A half-second delay spawns a holder clone; nothing shows after 20 frames, and by 30 the
        // ad has shown and the clone is gone.
        ads.ShowWithDelay(0.5f);
        var d = GameObject.Find("Delay(Clone)");
        Engine.Step(20);
        True(!Shown(c) && d != null);
        Engine.Step(10);
        True(Shown(c) && d == null && Time.timeScale == 1);
        var pause = A<ShowAdsEverySecondOnEnable>(null, "Pause");
        // The first manual enable shows nothing and the second does, so ads come every second
        // call.
        pause.ManualEnable();
        False(Shown(c));
        pause.ManualEnable();
        True(Shown(c));
    }

    [Fact]
    public void RewardedVideoGrantsGold()
    {
        Engine.Reset();
        Set("Score", 100);
        // The shop is opened so TrainSelect.Instance exists for the reward to update.
        Play.MainMenu().btnStart();
        var btn = A<GBNHZbtnReward>(null, "Reward");
        (btn.text = A<Text>(btn.gameObject, "Text")).text = "Watch";
        (btn.rewardPrefab = Prefab("Video")).AddComponent<GBNHZshowReward>();
        Engine.Step();
        btn.OnClick();
        var v = GameObject.Find("Video(Clone)");
        // Time is frozen to show the reward still completes and leaves timeScale at 0.
        Time.timeScale = 0;
        Engine.Step(70);
        True(btn.text.text == "Loading..." && v != null && Get("Score") == 100);
        // The reward arrives between frames 70 and 80: 100 becomes 300, the shop text follows and
        // the button text returns.
        Contains("Gold Earned Shop", Play.Output(() => Engine.Step(10)));
        True(Get("Score") == 300 && TrainSelect.Instance.Score.text == "300" && btn.text.text == "Watch");
        True(v == null && Time.timeScale == 0);
        // Skip makes the next video end without a reward, so the score stays 300.
        Heyzap.HZIncentivizedAd.Skip();
        btn.OnClick();
        Engine.Step(80);
        Equal(300, Get("Score"));
    }

    /// <summary>
    /// For each button, checks that its image uses the given star sprite; index 4 also hides the
    /// number label.
    /// </summary>
    static void Stars(MenuManager m, params int[] stars)
    {
        for (int j = 0; j < stars.Length; j++)
        {
            Same(m.star[stars[j]], m.lvlButtons[j].transform.FindChild("Image").GetComponent<Image>().sprite);
            Equal(stars[j] != 4, m.lvlButtons[j].transform.FindChild("Text").gameObject.activeSelf);
        }
    }

    [Fact]
    public void LevelsOpenUpToEndedPlusOneWithinTheMaximum()
    {
        Engine.Reset();
        // levels 1 asks the menu to open on the level list; location 0 has ended 1 level and
        // location 1 has ended 5, with star counts for one level in each.
        Set("levels", 1); Set("LevelEnded0", 1); Set("LevelEnded1", 5); Set("lvl0_1", 2); Set("lvl1_2", 3);
        var m = A<MenuManager>(null, "Menu");
        m.MainMenu = A<RectTransform>(null, "Main");
        m.LocationsMenu = A<RectTransform>(null, "Locations");
        m.LevelMenu = Off(O("Levels")).AddComponent<RectTransform>();
        m.star = N(5, () => new Sprite());
        m.lvlButtons = N(3, () => A<Image>(null, "Level").gameObject);
        foreach (GameObject b in m.lvlButtons) { A<Image>(b, "Image"); O("Text", b); }
        m.locationButtons = N(2, () => O("Location"));
        m.textLoading = Off(A<Text>(null, "Loading").gameObject);
        // Location 1 allows only 2 levels, so its 5 ended levels plus one are held to 2 open.
        m.playerInfo.LevelsMax = new[] { 10, 2 };
        Engine.Step();
        // The level list opens on the first step and the levels flag is cleared to 0.
        True(m.LevelMenu.gameObject.activeSelf && !m.MainMenu.gameObject.activeSelf && Get("levels") == 0);
        // Location 0: level 1 has 2 stars, level 2 is open with none, level 3 is locked.
        Stars(m, 2, 0, 4);
        // A locked level is ignored and nothing loads.
        m.LoadLevel(3);
        Equal("", Loaded);
        m.SetGameMode(2);
        m.LoadLevel(2);
        // Loading level 2 of location 0 opens scene level1, shows the loading text and saves the
        // level and game mode.
        True(Loaded == "level1" && m.textLoading.activeSelf && Get("LevelCurrent0") == 2 && Get("GAMEMODE") == 2);
        m.SelectLocation(1);
        Stars(m, 0, 3, 4);
        m.LoadLevel(3);
        Equal("level1", Loaded);
        m.LoadLevel(2);
        Equal("level2", Loaded);
        m.LoadSurvival();
        // Survival opens game2 for location 1 and saves 10 as its current level.
        True(Loaded == "game2" && Get("LevelCurrent1") == 10);
        Contains("OpenURL u", Play.Output(() => m.OpenGameURL("u")));
    }

    static ScreenFader Fader()
    {
        var f = A<ScreenFader>(null, "Fader");
        (f.fadeImage = f.gameObject.AddComponent<Image>()).color = new Color(0, 0, 0, 0);
        return f;
    }

    [Fact]
    public void MissionScreensFadeThenLoad()
    {
        Engine.Reset();
        Screen2.mission = 0;
        Resources.Add("Music_intro", A<TextMesh>(Off(O("Prefabs")), "Intro").gameObject);
        O("Music_play");
        var s1 = A<AudioSource>(null, "Screen1").gameObject.AddComponent<Screen1>();
        s1.screenFader = Fader();
        // Screen1 has not loaded anything after 40 frames and loads Screen2 within 20 more.
        Engine.Step(40);
        True(Loaded == "" && Play.Until(() => Loaded == "Screen2", 20));
        // Screen1 is turned off so it does not act again during the rest of the run.
        s1.gameObject.SetActive(false);
        A<Screen3>(null, "Screen3");
        Engine.Step();
        // Screen3 removes the running music object and spawns the intro from Resources; the found
        // TextMesh is the spawned copy, since the prefab sits under an inactive holder.
        Null(GameObject.Find("Music_play"));
        Single(Object.FindObjectsOfType<TextMesh>());
        (A<Screen2>(null, "Screen2").screenFader = Fader()).fadeState = ScreenFader.FadeState.InEnd;
        // A fader already in InEnd makes Screen2 load the mission scene on the next step, Game3
        // for mission 3.
        Screen2.mission = 3;
        Engine.Step();
        Equal("Game3", Loaded);
    }

    [Fact]
    public void LevelListUnlocksToLSAndStartsMissions()
    {
        Engine.Reset();
        Screen2.mission = 0;
        Set("Score", 5000); Set("LS", 1);
        Play.MainMenu().btnStart();
        var list = A<LevelContainer>(null, "Levels");
        list.textLevels = N(3, () => A<TextMesh>(A<SpriteRenderer>(null, "Entry").gameObject, "Number"));
        list.buttonbuy = N(3, () => O("Buy"));
        // The third buy button starts hidden to show the list switches it back on for locked
        // entries.
        list.buttonbuy[2].SetActive(false);
        var e = A<MyButtomEvents>(null, "Events");
        e.Score = A<TextMesh>(null, "Score").gameObject;
        e.loading = Off(O("Loading"));
        Engine.Step();
        for (int i = 0; i < 3; i++)
        {
            // LS 1 unlocks two entries, numbered 1 and 2 with their buy buttons hidden; the third
            // stays locked with its buy button shown and no number.
            Equal(i == 2, list.buttonbuy[i].activeSelf);
            Equal(i < 2 ? (i + 1).ToString() : null, list.textLevels[i].text);
        }
        Equal("5000", e.Score.GetComponent<TextMesh>().text);
        // "2" names the locked third entry, so nothing starts; "1" starts mission 2 and shows the
        // loading object.
        e.EventDown("2");
        True(!e.loading.activeSelf && Screen2.mission == 0);
        e.EventDown("1");
        True(e.loading.activeSelf && Screen2.mission == 2);
        // An upgrade bought here lowers the saved score and the shop text shows the new value.
        e.buyUP(0);
        True(Get("Score") < 5000 && TrainSelect.Instance.Score.text == Get("Score").ToString());
    }

    [Fact]
    public void UnLockerStoresLSThenLoadsMenu3()
    {
        Engine.Reset();
        var u = A<LevelUnLocker>(null, "UnLocker");
        // Expected LS after each call, alternating forward and reverse from Game1 to Game6; the
        // values never go down along the sequence.
        int[] want = { 1, 4, 4, 5, 5, 6, 7, 8, 9, 10, 10 };
        for (int k = 0; k < 11; k++)
        {
            Application.LoadLevel("Game" + (k / 2 + 1));
            Global.reverse = k % 2 == 1;
            u.LevelUnLock();
            Equal(want[k], Get("LS"));
        }
        // With time frozen, Game6 is still loaded after 119 frames and Menu3 loads on the 120th,
        // with timeScale back at 1.
        Time.timeScale = 0;
        Engine.Step(119);
        Equal("Game6", Loaded);
        Engine.Step();
        True(Loaded == "Menu3" && Time.timeScale == 1);
    }

    [Fact]
    public void WidgetsFollowTheirSources()
    {
        Engine.Reset();
        var f = A<FillerToCells>(null, "Cells");
        var s = f.gameObject.AddComponent<SliderToCells>();
        (f.filler = f.gameObject.AddComponent<Image>()).fillAmount = 0.4f;
        (s.slider = f.gameObject.AddComponent<Slider>()).maxValue = 3;
        // 0.4 of four cells is 1.6, lit as two cells; 2.7 on a slider with maximum 3 lights two
        // cells and keeps three of the four active.
        s.slider.value = 2.7f;
        var on = f.cellOn = s.cellOn = new Sprite();
        f.cells = N(4, () => A<Image>(null, "Cell"));
        s.cells = N(4, () => A<Image>(null, "Cell"));
        GameObject root = Off(O("Root")), menu = Off(O("Menu"));
        var tabs = N(2, () => A<TabResizer>(root, "Tab"));
        foreach (TabResizer t in tabs)
        {
            t.target = t.gameObject.AddComponent<RectTransform>();
            t.heightUp = 50; t.heightDown = 30;
            t.otherTabs = tabs.Where(o => o != t).ToArray();
        }
        // Only the first tab starts up, so it gets heightUp 50 and the other heightDown 30.
        tabs[0].isUp = true;
        var btns = N(6, () => O("Button"));
        var sh = A<ShowHide>(null, "ShowHide");
        // The null menu entry is skipped; the buttons follow the one real menu.
        sh.menu = new[] { null, menu };
        sh.btn1 = btns[0]; sh.btn2 = btns[1]; sh.btn3 = btns[2]; sh.btnX = btns[3];
        tgShowHide tg = A<tgShowHide>(null, "Tg"), inv = A<tgShowHide>(null, "Inverted");
        tg.menu = inv.menu = new[] { menu };
        tg.btn1 = btns[4]; tg.btn2 = btns[5];
        inv.invert = true;
        inv.btn1 = inv.btn2 = btns[0];
        // The inverted toggle drives the blocker image: it catches raycasts while the menu is
        // hidden and stops when it is shown.
        inv.img = A<Image>(null, "Blocker");
        var parent = A<Renderer>(null, "Sprite");
        parent.sortingLayerID = 5; parent.sortingOrder = 7;
        var order = A<OrderAndLayer>(parent.gameObject, "Child");
        var child = order.gameObject.AddComponent<Renderer>();
        // The child is set to layer 2 and order 3 on start; SetAboveParent later copies the
        // parent's layer 5 and uses its order plus one, 8.
        order.Layer = 2; order.Order = 3;
        root.SetActive(true);
        Engine.Step();
        for (int i = 0; i < 4; i++)
        {
            Equal(i < 2, f.cells[i].sprite == on);
            Equal(i < 2, s.cells[i].sprite == on);
            Equal(i < 3, s.cells[i].gameObject.activeSelf);
        }
        True(tabs[0].target.sizeDelta.y == 50 && tabs[1].target.sizeDelta.y == 30);
        // Tapping the second tab makes it the up tab and drops the first.
        tabs[1].TapMe();
        True(tabs[0].target.sizeDelta.y == 30 && tabs[1].target.sizeDelta.y == 50 && !tabs[0].isUp);
        DoesNotContain(btns, g => g.activeSelf);
        True(inv.img.raycastTarget && child.sortingLayerID == 2 && child.sortingOrder == 3);
        menu.SetActive(true);
        Engine.Step();
        True(btns.All(g => g.activeSelf) && !inv.img.raycastTarget);
        order.SetAboveParent();
        True(child.sortingLayerID == 5 && child.sortingOrder == 8);
    }

    /// <summary>
    /// A shell at x 4 and the given height, with a Blast prefab to spawn on impact.
    /// </summary>
    static Bullet Shell(float y)
    {
        var b = A<Bullet>(null, "Shell");
        b.prefab = Prefab("Blast");
        b.transform.position = new Vector3(4, y, 0);
        return b;
    }

    [Fact]
    public void UpkeepCullsSpawnsMovesAndRemoves()
    {
        Engine.Reset();
        var root = Off(O("Root"));
        var opt = A<Optimizer>(root, "Optimizer");
        opt.gtag = "LOD"; opt.on = true;
        var far = O("Far", root, 0, 50, "LOD");
        var trees = A<treeopt>(root, "Trees");
        trees.player = O("Player", root); trees.dist = 20;
        // Fifteen trees at z 5 and fifteen at z 100, tagged for the tree script, with the player
        // at the origin and a distance of 20.
        var t = Enumerable.Range(0, 30).Select(i => O("Tree", root, 0, i < 15 ? 5 : 100, "TREE")).ToArray();
        A<Camera>(root, "Cam").tag = "MainCamera";
        var r = O("R", A<TreeOptimizator>(root, "Forest").gameObject, 400).AddComponent<Renderer>();
        var pm = N(20, () => A<PumpkinModule>(root, "Pumpkins"));
        // Each of the 20 modules gets five inactive pumpkins.
        foreach (PumpkinModule p in pm) p.pumpkins = N(5, () => Off(O("P", p.gameObject)));
        var smoke = A<Destroyer>(null, "Smoke");
        Bullet high = Shell(30), low = Shell(26);
        // Hitting a rock spawns the blast one unit above the shell, at (4, 31, 0).
        high.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = O("Rock") });
        var bot = A<trainbot>(null, "Bot");
        bot.speed = 2; bot.vectr = new Vector3(0, 1, 1);
        bot.transform.position = new Vector3(0, 3, 0);
        root.SetActive(true);
        // After activation no module shows more than one pumpkin, and at least one shows one.
        Equal(1, pm.Max(p => p.pumpkins.Count(g => g.activeSelf)));
        Engine.Step();
        // Only the shell at height 26 is removed on the first step; the one at 30 stays.
        True(low == null && high != null && r.enabled);
        Equal(new Vector3(4, 31, 0), GameObject.Find("Blast(Clone)").transform.position);
        // Hitting an object tagged EnemyShip removes the shell within 15 frames.
        high.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = O("Enemy", null, 0, 0, "EnemyShip") });
        Engine.Step(15);
        True(high == null && smoke != null && !r.enabled && !far.activeSelf);
        var kept = t.Where(g => g != null).ToArray();
        // Some trees are removed and some kept; each kept tree is shown only when on the player's
        // side of z 50.
        InRange(kept.Length, 1, 29);
        All(kept, g => Equal(g.transform.position.z < 50, g.activeSelf));
        // Moving the optimizer, player and camera reverses which objects are shown; the bot's y
        // stays 3 because only its movement along z shows up.
        opt.transform.position = far.transform.position;
        trees.player.transform.position = new Vector3(0, 0, 100);
        Camera.main.transform.position = r.transform.position;
        Engine.Step(40);
        True(smoke == null && r.enabled && far.activeSelf && bot.transform.position.y == 3);
        All(kept, g => Equal(g.transform.position.z >= 50, g.activeSelf));
        Equal(2.24f, bot.transform.position.z, 3);
    }

    [Fact]
    public void OverAThousandTreesStillComeBackIntoView()
    {
        Engine.Reset();
        var trees = A<treeopt>(null, "Trees");
        trees.player = O("Player"); trees.dist = 20;
        var t = N(1100, () => O("Tree", null, 0, 5, "TREE"));
        // Half of the 1100 trees start far away, so more than a thousand tagged objects must be
        // handled across the 120-frame windows.
        for (int i = 0; i < 550; i++) t[i].transform.position = new Vector3(0, 0, 100);
        Engine.Step(120);
        trees.player.transform.position = new Vector3(0, 0, 100);
        Engine.Step(120);
        All(t, g => Equal(g.transform.position.z > 50, g.activeSelf));
    }

    [Fact]
    public void BotTrainStartsMidRouteThenMoves()
    {
        Engine.Reset();
        var control = Play.Game();
        GameObject root = Off(O("Root")), group = O("WayPointGroupBot", root);
        // Twenty bot waypoints at x 40, spaced 10 apart from z 0 to 190.
        for (int i = 0; i < 20; i++) O("BotPoint", group, 40, i * 10);
        var bot = A<trainCar>(root, "Bot");
        bot.bot = bot.engine = true;
        bot.target = bot.Train = bot.gameObject;
        bot.path = new Transform[0];
        root.SetActive(true);
        Engine.Step(51);
        float z = bot.transform.position.z;
        // The bot starts on the route away from both ends, between z 20 and 170.
        True(bot.transform.position.x == 40 && z >= 20 && z <= 170);
        // The player's acceleration slider also moves the bot forward along z.
        control.AccelerationSlider.value = 2;
        Engine.Step(200);
        True(bot.transform.position.z > z);
    }

    [Fact]
    public void TextHelpersSwapGlyphJoinNamesAndSort()
    {
        Engine.Reset();
        // Checked against a fixed expected string; the Latin letters and spacing stay as they
        // were.
        Equal("\u093F\u0915 \u093F\u0915\u093F\u0915  ab \u093F\u0915",
            ChangeHindiGlyph.Change("\u0915\u093F \u0915\u093F\u0915\u093F  ab \u093F\u0915"));
        var st = A<StationInfo>(null, "Station");
        st.nameStation = "Arbat"; st.nameSt2 = "";
        // An empty second name gives just the first; otherwise the two are joined with a line
        // break.
        Equal("Arbat", st.GetName());
        st.nameSt2 = "Park";
        Equal("Arbat\nPark", st.GetName());
        GameObject[] list = { O("b"), O("c"), O("a") };
        // The comparer orders objects by name.
        System.Array.Sort(list, new MyComparer());
        Equal("a b c", string.Join(" ", list.Select(g => g.name)));
    }
}
