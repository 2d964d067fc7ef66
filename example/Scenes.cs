/*
 * Builds both scenes in code for Engine. Register maps each scene name to a builder that a level
 * load runs, and each builder makes objects with Obj and Add, then links components by assigning
 * their public fields. As in Unity, components under an inactive object are not woken until it
 * becomes active, so setting the root active last lets Awake and OnEnable see every reference
 * already set. Templates sit under an inactive Prefabs child, which stays off after the root is
 * switched on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the two scenes: their objects, joined through the public fields as a scene
/// file would join them, with blank placeholders for art and sound. Each scene is built under an
/// inactive root, which is then switched on.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match strSceneMainMenu and strSceneGame below and the name Program
        // loads; Engine ignores a load of a name with no builder.
        Engine.Scene("MainMenu", MainMenu);
        Engine.Scene("Game", Game);
    }

    /// <summary>
    /// Every object starts at y 0; with no parent it is a scene root, which the next level load
    /// destroys together with its children.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Each component gets a child object of its own called name, so its gameObject is that child,
    /// not parent.
    /// </summary>
    public static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Slider NewSlider(GameObject parent, string name, float min, float max)
    {
        Slider s = Add<Slider>(parent, name);
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// Engine counts two boxes as touching while their centres are closer than half the sum of
    /// their sides on every axis: sizes 1 and 0.5 at unit scale touch below 0.75 apart.
    /// </summary>
    static BoxCollider Box(GameObject go, bool trigger, float size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = new Vector3(size, size, size);
        return box;
    }

    static GameObject[] Objs(GameObject parent, string name, int count)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++) all[i] = Obj(name + i, parent);
        return all;
    }

    static T[] Blanks<T>(int count) where T : Object, new()
    {
        T[] all = new T[count];
        for (int i = 0; i < count; i++) all[i] = new T();
        return all;
    }

    /// <summary>
    /// The Button is made non-interactable and gets empty children named Locked and ButtonBuy.
    /// </summary>
    static GameObject LineButton(GameObject parent, string name)
    {
        GameObject btn = Obj(name, parent);
        btn.AddComponent<Button>().interactable = false;
        Obj("Locked", btn);
        Obj("ButtonBuy", btn);
        return btn;
    }

    public static void MainMenu()
    {
        GameObject root = Obj("MainMenuScene", null);
        root.SetActive(false);
        // Prefabs keeps its own inactive flag when the root is switched on, so the templates under
        // it stay asleep.
        GameObject prefabs = Obj("Prefabs", root);
        prefabs.SetActive(false);
        Add<Camera>(root, "Main Camera").tag = "MainCamera";

        tgGame game = Add<tgGame>(root, "Game");
        game.strSceneMainMenu = "MainMenu";
        game.strSceneGame = "Game";
        game.popupMainMenu = Obj("PopupMainMenu", root);
        game.popupLevels = Obj("PopupLevels", root);
        game.popupOptions = Obj("PopupOptions", root);
        game.popupPause = Obj("PopupPause", root);
        game.popupWin = Obj("PopupWin", root);
        game.popupLose = Obj("PopupLose", root);
        game.starsOn = Objs(game.popupWin, "StarOn", 3);
        game.starsOff = Objs(game.popupWin, "StarOff", 3);
        GameObject location = Obj("PopupLocation", root);
        game.FilyovskayaLineButton = LineButton(location, "Filyovskaya");
        game.KalininskayLineButton = LineButton(location, "Kalininskaya");
        game.LocationLoading = Obj("LocationLoading", location);
        // One button per level, numbered from 1: with a levelMax of 3 they are Level1 to Level3
        // with nLevel 1 to 3.
        game.levelBtns = new tgLevelBtn[game.levelMax];
        for (int i = 0; i < game.levelMax; i++)
        {
            tgLevelBtn btn = Add<tgLevelBtn>(game.popupLevels, "Level" + (i + 1));
            btn.gameObject.AddComponent<Image>();
            btn.gameObject.AddComponent<Button>();
            btn.nLevel = i + 1;
            btn.text = Add<Text>(btn.gameObject, "Text");
            btn.stars = Objs(btn.gameObject, "Star", 3);
            btn.starsLocked = Objs(btn.gameObject, "StarLocked", 3);
            game.levelBtns[i] = btn;
        }
        // After this only PopupMainMenu and PopupLocation, with its two line buttons, stay on; the
        // shop is hidden just below.
        foreach (GameObject popup in new[] { game.popupLevels, game.popupOptions, game.popupPause, game.popupWin, game.popupLose, game.LocationLoading })
            popup.SetActive(false);

        game.popupShop = Obj("PopupShop", root);
        game.popupShop.SetActive(false);
        // The same TrainSelect is both tgGame's Market and the shop filled in below.
        TrainSelect shop = game.Market = Add<TrainSelect>(game.popupShop, "TrainSelect");
        shop.Score = Add<Text>(game.popupShop, "Score");
        shop.TrainNameText = Add<Text>(game.popupShop, "TrainName");
        shop.TrainCost = Add<Text>(game.popupShop, "TrainCost");
        // Eight hidden models, as many as the TrainModel objects the game scene gives the engine
        // car.
        shop.trains = Objs(game.popupShop, "TrainModel", 8);
        foreach (GameObject model in shop.trains) model.SetActive(false);
        shop.buttonNext = Obj("Next", game.popupShop);
        shop.buttonPrev = Obj("Prev", game.popupShop);
        shop.Play = Obj("Play", game.popupShop);
        shop.Buy = Obj("Buy", game.popupShop);
        // Sliders, prices and BuyUp buttons share indices 0 to 3 in the order speed, engine,
        // brakes, wagons.
        shop.sliders = new[] { NewSlider(game.popupShop, "SpeedSlider", 0, 1), NewSlider(game.popupShop, "EngineSlider", 0, 1),
            NewSlider(game.popupShop, "BrakesSlider", 0, 1), NewSlider(game.popupShop, "WagonsSlider", 0, 1) };
        shop.money = new Text[4];
        for (int i = 0; i < 4; i++) shop.money[i] = Add<Text>(game.popupShop, "Price" + i);
        shop.buybutton = Objs(game.popupShop, "BuyUp", 4);
        shop.Tartgetparent = Obj("Wagons", game.popupShop).transform;
        shop.TrainsList = new List<TrainList>();
        // The wagon row is built under Prefabs, so it stays inactive and is handed to the shop
        // only as TVagonPrefab.
        TrainList row = Add<TrainList>(prefabs, "WagonRow");
        row.Col = Add<Text>(row.gameObject, "Col");
        row.Cost = Add<Text>(row.gameObject, "Cost");
        row.Buybtn = Obj("Buy", row.gameObject);
        shop.TVagonPrefab = row.gameObject;
        Add<GBNHZshow>(root, "Ads").adsWithDelay = Add<AdsWithDelay>(prefabs, "AdsWithDelay").gameObject;

        // Switching the root on wakes everything under it except the Prefabs subtree.
        root.SetActive(true);
    }

    public static void Game()
    {
        GameObject root = Obj("GameScene", null);
        root.SetActive(false);
        GameObject prefabs = Obj("Prefabs", root);
        prefabs.SetActive(false);

        // A loop of waypoints: up the z axis, across, back down and across again.
        GameObject way = Obj("WayPointGroup", root);
        // Waypoints 0 to 11 sit at x 0, z 0 to 55 in steps of 5; 12 to 23 sit at x 20 with z = (23
        // - i) * 5, so WayPoint12 is at z 55 and WayPoint23 at z 0.
        for (int i = 0; i < 24; i++)
        {
            float x = i < 12 ? 0 : 20, z = i < 12 ? i * 5 : (23 - i) * 5;
            Obj("WayPoint" + i.ToString("00"), way, x, z);
        }
        // GetChild follows creation order, so path[i] is WayPoint i; the engine car and every
        // wagon get this same array.
        Transform[] path = new Transform[24];
        for (int i = 0; i < 24; i++) path[i] = way.transform.GetChild(i);

        // Cabin, controls and the texts that Control writes.
        GameObject canvas = Obj("Canvas", root);
        Obj("LoadingSplash", canvas);
        GameObject gameScreen = Obj("GameScreen", canvas);
        Control control = Add<Control>(root, "Control");
        control.gameObject.AddComponent<AudioSource>();
        // The object carries two AudioSources: the first is left unassigned and the second becomes
        // snd1.
        control.snd1 = control.gameObject.AddComponent<AudioSource>();
        control.GameScreen = gameScreen;
        control.PauseScreen = Obj("PauseScreen", canvas);
        control.PauseScreen.SetActive(false);
        control.Cabin = Obj("Cabin", gameScreen);
        control.cabinOut = Obj("CabinOut", gameScreen);
        control.cabinImage = control.Cabin.AddComponent<Image>();
        control.cabinSprite = Blanks<Sprite>(8);
        control.scoreText = Add<Text>(gameScreen, "ScoreText");
        control.Speed = Add<Text>(gameScreen, "SpeedText");
        control.scoreTextpenalty = Add<Text>(gameScreen, "PenaltyText");
        control.scoreTextadd = Add<Text>(gameScreen, "ScoreAddText");
        control.Capacity = Add<Text>(gameScreen, "CapacityText");
        control.CapacityChange = Add<Text>(gameScreen, "CapacityChangeText");
        control.SemaforAtt = Add<Text>(gameScreen, "SemaforAttText");
        control.SpeedLimit = Add<Text>(gameScreen, "SpeedLimitText");
        control.openDoor = Add<Image>(gameScreen, "DoorButton");
        control.opedDoorsInCabin = Obj("OpenDoorsInCabin", control.Cabin);
        control.closeDoorsInCabin = Obj("CloseDoorsInCabin", control.Cabin);
        // Throttle runs from -2.5 to 25 and brake from 0 to 5; the OUT pair under cabinOut repeats
        // both ranges.
        control.AccelerationSlider = NewSlider(control.Cabin, "Throttle", -2.5f, 25);
        control.BreackSlider = NewSlider(control.Cabin, "Brake", 0, 5);
        control.AccelerationSliderOUT = NewSlider(control.cabinOut, "ThrottleOut", -2.5f, 25);
        control.BreackSliderOUT = NewSlider(control.cabinOut, "BrakeOut", 0, 5);
        control.screenFader = Add<ScreenFader>(canvas, "Fader");
        // Pausa leaves the fade image untouched; ScreenFader changes it only while fadeState is
        // In.
        control.screenFader.fadeState = ScreenFader.FadeState.Pausa;
        control.screenFader.fadeImage = control.screenFader.gameObject.AddComponent<Image>();
        control.GbnhZshow = Add<GBNHZshow>(root, "Ads");
        control.GbnhZshow.adsWithDelay = Add<AdsWithDelay>(prefabs, "AdsWithDelay").gameObject;

        // The train: the engine car "PLAYER", the body that carries the camera, and the wagons.
        Train train = Add<Train>(root, "Train");
        train.gameObject.AddComponent<AudioSource>();
        train.control = control;
        // The only MainCamera in this scene, a child of Train; the menu's camera sat under its
        // scene root and is destroyed when this level loads.
        control.cam = Add<Camera>(train.gameObject, "Main Camera");
        control.cam.tag = "MainCamera";
        control.center = Obj("Center", train.gameObject);
        // The engine car is a root object, not a child of Train, and carries the size-1 trigger
        // box that can overlap the station and signal boxes.
        trainCar engine = Add<trainCar>(root, "PLAYER");
        engine.gameObject.AddComponent<enddistance>();
        Box(engine.gameObject, true, 1);
        // The engine car targets itself and its Train is the Train object, while each wagon's
        // Train is the wagon itself.
        engine.engine = engine.MainEngine = true;
        engine.target = engine.gameObject;
        engine.Train = train.gameObject;
        engine.trains = Objs(train.gameObject, "TrainModel", 8);
        engine.audiobrakes = engine.gameObject.AddComponent<AudioSource>();
        engine.audiost = engine.gameObject.AddComponent<AudioSource>();
        engine.path = path;
        train.trainCar = control.trainCar = engine;

        FirstTrain first = Add<FirstTrain>(root, "FirstTrain");
        GameObject slots = Obj("TrainsPosGroup", first.gameObject);
        InitScript init = Add<InitScript>(root, "Init");
        init.Lines = new GameObject[0];
        init.Trains = new GameObject[5];
        init.MainTrain = train;
        init.MainCar = engine;
        GameObject front = engine.gameObject;
        // Slots under TrainsPosGroup sit at z 2, -1, -4, -7 and -10; wagons get indexer 1 to 5 and
        // each one's target is the car before it, so Wagon1 targets PLAYER and Wagon2 targets
        // Wagon1.
        for (int i = 0; i < 5; i++)
        {
            Obj("Slot" + (i + 1), slots, 0, 2 - 3 * i);
            trainCar wagon = Add<trainCar>(root, "Wagon" + (i + 1));
            wagon.indexer = i + 1;
            wagon.target = front;
            wagon.Train = wagon.gameObject;
            wagon.trains = new GameObject[0];
            wagon.path = path;
            Obj("Doors", wagon.gameObject, tag: "VagonAnimator").AddComponent<Animator>();
            wagon.gameObject.SetActive(false);
            init.Trains[i] = front = wagon.gameObject;
        }

        // The station: StationActivator at z 15 switches CurrentStation on, StationDeactivator at
        // z 45 ends the stop.
        GameObject station = Obj("CurrentStation", root);
        // While inactive, the station's gate and exit boxes are left out of Engine's overlap test.
        station.SetActive(false);
        PeopleSpawn people = station.AddComponent<PeopleSpawn>();
        people.firstStation = true;
        // The passenger template sits under Prefabs with its NavMeshAgent disabled.
        AI passenger = Add<AI>(prefabs, "Passenger");
        passenger.gameObject.AddComponent<NavMeshAgent>().enabled = false;
        passenger.gameObject.AddComponent<Animator>();
        Box(passenger.gameObject, false, 0.5f);
        people.prefabs = people.specialPrefabs = new[] { passenger.gameObject };
        // For each i there is a PassengerPoint at x 2.5, z 29 + i. A Point-tagged gate trigger
        // sits at x 1 and the same z. A camst spot is placed at z 26, 30 or 34, and a botout exit
        // trigger at x -3, z 28, 30 or 32.
        for (int i = 0; i < 3; i++)
        {
            Obj("PassengerPoint" + i, station, 2.5f, 29 + i).AddComponent<AI>();
            Box(Obj("Gate" + i, station, 1, 29 + i, "Point"), true, 0.5f);
            Obj("StationCamera" + i, station, 4, 26 + 4 * i, "camst");
            Box(Obj("Exit" + i, station, -3, 28 + 2 * i, "botout"), true, 0.5f);
        }
        // The spawn points hang off the root, not the station, so they stay active while the
        // station is off.
        for (int i = 0; i < 2; i++) Obj("Spawn" + i, root, -1, 29 + 2 * i, "spawn");
        // The leaving-passenger group is a template under Prefabs and is also added to Resources
        // under the name peoples.
        GameObject leaving = Obj("peoples", prefabs);
        leaving.AddComponent<PassengerSpawn>();
        Obj("Marker", leaving).AddComponent<botout>();
        botout walker = Add<botout>(prefabs, "LeavingPassenger");
        walker.gameObject.AddComponent<NavMeshAgent>();
        walker.gameObject.AddComponent<Animator>();
        Box(walker.gameObject, false, 0.5f);
        leaving.GetComponent<PassengerSpawn>().prefabs = leaving.GetComponent<PassengerSpawn>().specialPrefabs = new[] { walker.gameObject };
        Resources.Add("peoples", leaving);

        // With the engine car's size-1 box at x 0, the activator at z 15 overlaps while the car's
        // z lies between 14 and 16, and the deactivator at z 45 while it lies between 44 and 46.
        StationActivator arrive = Add<StationActivator>(root, "StationActivator");
        arrive.transform.position = new Vector3(0, 0, 15);
        arrive.CurrentStation = station;
        Box(arrive.gameObject, true, 1);
        StationDeactivator leave = Add<StationDeactivator>(root, "StationDeactivator");
        leave.transform.position = new Vector3(0, 0, 45);
        leave.CurrentStation = station;
        Box(leave.gameObject, true, 1);

        // The signal after the station, with its warning sign before it.
        SemaforManager semafor = Add<SemaforManager>(root, "SemaforManager");
        semafor.mat = new Material();
        semafor.red = new Texture();
        semafor.green = new Texture();
        semafor.gray = new Texture();
        Box(Obj("SemaforAtt", root, 0, 48, "SemaforAtt"), true, 1);
        Box(Obj("SemaforPref", root, 0, 52), true, 1);

        ControlAddon addon = Add<ControlAddon>(root, "ControlAddon");
        addon.engine = addon.gameObject.AddComponent<SpriteRenderer>();
        addon.engineFailed = Add<Renderer>(root, "EngineFailed");
        addon.stationFailed = Add<Renderer>(root, "StationFailed");
        addon.stopFailed = Add<Renderer>(root, "StopFailed");
        addon.doorFailed = Add<Renderer>(root, "DoorFailed");
        // All five renderers start disabled, including ControlAddon's engine sprite.
        foreach (Renderer r in new[] { addon.engine, addon.engineFailed, addon.stationFailed, addon.stopFailed, addon.doorFailed })
            r.enabled = false;

        root.SetActive(true);
    }
}
