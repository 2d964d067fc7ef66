/*
 * Checks the menu flow, level progress, line purchases and the train shop through tgGame and
 * TrainSelect, with every piece of progress read back from PlayerPrefs. Menu loads MainMenu with
 * train 0 selected and an optional saved score. InGame loads the Game scene and then builds a
 * tgGame with win and lose popups and three star pairs under an inactive root, so the script only
 * starts once every field is set. Stars checks which star objects are lit, and Shop opens the
 * train shop the way the Start button does.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The default of -1 leaves the saved score untouched, since 0 is a valid score to set.
    /// </summary>
    static tgGame Menu(int score = -1)
    {
        Global.TrainSelect = 0;
        if (score >= 0) PlayerPrefs.SetInt("Score", score);
        return Play.MainMenu();
    }

    static tgGame InGame()
    {
        // levelMax 6 is the bound btnNextLevel respects later.
        PlayerPrefs.SetInt("levelMax", 6);
        Play.Game();
        GameObject root = Scenes.Obj("Popups", null);
        // Kept inactive until every field below is assigned, so tgGame's startup sees a complete
        // setup.
        root.SetActive(false);
        tgGame g = Scenes.Add<tgGame>(root, "tgGame");
        g.strSceneMainMenu = "MainMenu";
        g.strSceneGame = "Game";
        g.popupWin = Scenes.Obj("Win", root);
        g.popupLose = Scenes.Obj("Lose", root);
        g.starsOn = new GameObject[3];
        g.starsOff = new GameObject[3];
        for (int i = 0; i < 3; i++) { g.starsOn[i] = Scenes.Obj("On", root); g.starsOff[i] = Scenes.Obj("Off", root); }
        // Both popups are hidden before activation so any later visibility comes from Win or Lose.
        g.popupWin.SetActive(false);
        g.popupLose.SetActive(false);
        root.SetActive(true);
        return g;
    }

    /// <summary>
    /// Checks that the first n of the three stars are lit and the rest show their unlit object; n =
    /// 2 means on, on, off.
    /// </summary>
    static void Stars(tgGame g, int n)
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i < n, g.starsOn[i].activeSelf);
            Assert.Equal(i >= n, g.starsOff[i].activeSelf);
        }
    }

    static TrainSelect Shop(tgGame g)
    {
        g.btnStart();
        // One step lets the shop popup's scripts start before Market is read.
        Engine.Step();
        return g.Market;
    }

    [Fact]
    public void MainMenuPopupsLeadToTheGameAfterTwoSeconds()
    {
        Engine.Reset();
        tgGame g = Menu();
        g.btnStart();
        Assert.True(g.popupShop.activeSelf && !g.popupMainMenu.activeSelf);
        g.ShopNext();
        Assert.False(g.popupShop.activeSelf);
        g.LocationBack();
        Assert.True(g.popupShop.activeSelf);
        g.btnMainMenuOnOff(true);
        g.ShopBack();
        Assert.False(g.popupMainMenu.activeSelf);
        g.btnOptionsOnOff(true);
        Assert.True(g.popupOptions.activeSelf && !g.popupMainMenu.activeSelf);
        g.btnOptionsOnOff(false);
        Assert.True(!g.popupOptions.activeSelf && g.popupMainMenu.activeSelf);
        g.btnLevelsOnOff(true);
        Assert.True(g.popupLevels.activeSelf && !g.popupMainMenu.activeSelf);
        g.LevelsBack();
        Assert.True(!g.popupLevels.activeSelf && g.popupMainMenu.activeSelf);
        // In this environment quitting and opening a link are seen only as console output.
        string log = Play.Output(() => { g.btnQuit(); g.OpenGameURL("http://x.y"); });
        Assert.Contains("Quit", log);
        Assert.Contains("http://x.y", log);
        Scenes.Add<AudioSource>(null, "Click");
        // No assertion follows; the call only has to run with an AudioSource named Click present.
        g.soundPlay("Click");
        g.SetLocation(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Line"));

        // timeScale is 0 to show the delayed load still happens: MainMenu is kept through frame 95
        // and Game is loaded by frame 105.
        Time.timeScale = 0;
        g.LocationNext();
        Assert.True(g.LocationLoading.activeSelf);
        Engine.Step(95);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Engine.Step(10);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void StartWithOneLevelLoadsItDirectly()
    {
        Engine.Reset();
        tgGame g = Menu();
        // With levelMax 1 there is nothing to choose, so Start skips the shop and loads level 1
        // directly.
        PlayerPrefs.SetInt("levelMax", 1);
        g.btnStart();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void LineChosenInTheMenuSetsTheTrainDirection()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Line", 0);
        Play.Game();
        Assert.Equal("WayPoint23", Object.FindObjectOfType<Train>().path[0].name);
        Assert.Null(GameObject.Find("WayPoint00").GetComponent<BoxCollider>());
        PlayerPrefs.SetInt("Line", 1);
        Play.Game();
        Train t = Object.FindObjectOfType<Train>();
        Assert.Equal("WayPoint00", t.path[0].name);
        Assert.Equal(new Vector3(5, 5, 5), GameObject.Find("WayPoint00").GetComponent<BoxCollider>().size);
    }

    [Fact]
    public void ProgressLoadsDefaultsAndLevelButtons()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("levelStars2", 2);
        tgGame g = Play.MainMenu();
        // A saved key is kept rather than overwritten with its default.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelOpened"));
        Assert.Equal(6, PlayerPrefs.GetInt("levelMax"));
        // Unsaved levels get defaults: 0 stars for the first three and -1 for the rest, while the
        // saved 2 for level 2 survives.
        int[] want = { 0, 2, 0, -1, -1, -1 };
        for (int i = 0; i < 6; i++) Assert.Equal(want[i], PlayerPrefs.GetInt("levelStars" + (i + 1)));

        tgLevelBtn open = g.levelBtns[1], locked = g.levelBtns[3];
        // The locked sprite is assigned after the menu loaded, so the buttons are redrawn to pick
        // it up.
        locked.imgBtnLocked = new Sprite();
        g.LoadLevelButtons();
        Assert.Equal("2", open.text.text);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i < 2, open.stars[i].activeSelf);
            Assert.Equal(i >= 2, open.starsLocked[i].activeSelf);
            Assert.False(locked.stars[i].activeSelf);
            Assert.True(locked.starsLocked[i].activeSelf);
        }
        // A level whose stars are -1 shows no number, the locked sprite and all unlit stars, and
        // its Button is disabled.
        Assert.Equal("", locked.text.text);
        Assert.Same(locked.imgBtnLocked, locked.GetComponent<Image>().sprite);
        Assert.False(locked.GetComponent<Button>().enabled);

        open.LoadLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void WinLoseAndLevelButtonsInTheGame()
    {
        Engine.Reset();
        tgGame g = InGame();
        PlayerPrefs.SetInt("levelCurrent", 1);
        g.scoresOnCurrentLevel = 250;
        // Winning saves the level score under "scores", pauses time and opens level 2 of the
        // progress.
        g.Win();
        Assert.Equal(250, PlayerPrefs.GetInt("scores"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(g.popupWin.activeSelf);
        Stars(g, 2);
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars1"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelOpened"));
        // Star thresholds shown by these scores: 199 gives 1 star, 250 gives 2 and 300 gives 3.
        foreach (int s in new[] { 300, 199 })
        {
            g.scoresOnCurrentLevel = s;
            g.Win();
            Stars(g, s >= 300 ? 3 : 1);
        }
        g.Lose();
        Assert.True(g.popupLose.activeSelf);

        g.btnLevel(3);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        g.btnNextLevel();
        Assert.Equal(4, PlayerPrefs.GetInt("levelCurrent"));
        // At the sixth and last level, next level stays on 6 instead of passing levelMax.
        PlayerPrefs.SetInt("levelCurrent", 6);
        g.btnNextLevel();
        Assert.Equal(6, PlayerPrefs.GetInt("levelCurrent"));
        Control was = Control.control;
        g.btnRestart();
        Engine.Step();
        // Restart destroys the current Control and a fresh one appears after one step.
        Assert.True(was == null);
        Assert.NotNull(Object.FindObjectOfType<Control>());
    }

    [Fact]
    public void DebugKeysWinOrLoseOnlyInDebugMode()
    {
        Engine.Reset();
        tgGame g = InGame();
        PlayerPrefs.SetInt("levelCurrent", 2);
        // Outside debug mode the win key does nothing.
        Input.Press(KeyCode.Alpha2);
        Engine.Step();
        Assert.False(g.popupWin.activeSelf);
        g.isDebugMode = true;
        Input.Press(KeyCode.Alpha2);
        Engine.Step();
        Assert.True(g.popupWin.activeSelf);
        // The debug win counts for the current level, 2, and gives 2 stars.
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars2"));
        Stars(g, 2);
        // Win left time paused; it is restored before the lose key is tried.
        Time.timeScale = 1;
        Input.Press(KeyCode.Alpha0);
        Engine.Step();
        Assert.True(g.popupLose.activeSelf);
        g.btnMainMenu();
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PopupMainMenu"));
    }

    [Fact]
    public void StarsClampAndOnlyTheHighestOpenLevelUnlocksTheNext()
    {
        Engine.Reset();
        tgGame g = InGame();
        PlayerPrefs.SetInt("levelOpened", 3);
        PlayerPrefs.SetInt("levelCurrent", 2);
        // A request for 5 stars is held at 3, and winning level 2 while level 3 is already open
        // leaves levelOpened at 3.
        g.WinWithStars(5);
        Stars(g, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelOpened"));
        PlayerPrefs.SetInt("levelCurrent", 3);
        // A request for 0 stars still gives 1, and winning the highest open level, 3, opens level
        // 4.
        g.WinWithStars(0);
        Stars(g, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("levelStars3"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelOpened"));
        PlayerPrefs.SetInt("levelOpened", 6);
        PlayerPrefs.SetInt("levelCurrent", 6);
        // Winning the last level leaves levelOpened at the maximum, 6.
        g.WinWithStars(2);
        Assert.Equal(6, PlayerPrefs.GetInt("levelOpened"));
    }

    [Fact]
    public void BuyingALineUnlocksItsButtonAndStaysBought()
    {
        Engine.Reset();
        tgGame g = Menu(7000);
        // The second line costs more than 7000, so this buy is refused with no charge and its
        // button stays inactive.
        g.LocationBuy(1);
        Assert.Equal(7000, PlayerPrefs.GetInt("Score"));
        Assert.False(g.KalininskayLineButton.GetComponent<Button>().interactable);
        // The first line costs 5000: 7000 becomes 2000, the shop's score text follows, and the
        // purchase is saved under its line name.
        g.LocationBuy(0);
        Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
        Assert.Equal("2000", g.Market.Score.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Filyovskaya"));

        // Reloading the menu shows the bought line unlocked from PlayerPrefs alone; the other line
        // is still locked until 15000 buys it down to 0.
        g = Play.MainMenu();
        Transform fil = g.FilyovskayaLineButton.transform, kal = g.KalininskayLineButton.transform;
        Assert.False(fil.Find("Locked").gameObject.activeSelf || fil.Find("ButtonBuy").gameObject.activeSelf);
        Assert.True(fil.GetComponent<Button>().interactable);
        Assert.True(kal.Find("Locked").gameObject.activeSelf && kal.Find("ButtonBuy").gameObject.activeSelf);
        Assert.False(kal.GetComponent<Button>().interactable);
        PlayerPrefs.SetInt("Score", 15000);
        g.LocationBuy(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.True(kal.GetComponent<Button>().interactable);
    }

    [Fact]
    public void TrainShopSelectsBuysAndUpgrades()
    {
        Engine.Reset();
        tgGame g = Menu(3000);
        TrainSelect s = Shop(g);
        Assert.Equal("3000", s.Score.text);
        // The first train is free and owned, so Play shows and Buy is hidden.
        Assert.Equal("Candy Train0", s.TrainNameText.text + s.TrainCost.text);
        Assert.False(s.buttonPrev.activeSelf);
        Assert.True(s.Play.activeSelf && !s.Buy.activeSelf);

        s.Next();
        Assert.Equal("Icicle Train1000", s.TrainNameText.text + s.TrainCost.text);
        Assert.True(s.buttonPrev.activeSelf && s.Buy.activeSelf);
        // The second train costs 1000, leaving 2000, and is marked owned under store1.
        s.BuyShip();
        Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("store1"));
        Assert.True(s.Play.activeSelf && !s.Buy.activeSelf);

        // Upgrade 0 costs 200 and stores level 4 for train 1 under Svalue10; the two wagon
        // upgrades that follow cost 150 together.
        s.buyUP(0);
        Assert.Equal(1800, PlayerPrefs.GetInt("Score"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("Svalue10"));
        s.buyUP(3);
        s.buyUP(3);
        Assert.Equal(1650, PlayerPrefs.GetInt("Score"));
        Assert.Equal("1650", s.Score.text);
        // After a step the selected train shows two wagons and Global.train reflects the upgraded
        // speed and wagon count.
        Engine.Step();
        Assert.Equal(2, s.Tartgetparent.childCount);
        Assert.Equal(4f, Global.train[1].speed);
        Assert.Equal(2, Global.train[1].vagoncount);

        TrainList row = s.TrainsList[1];
        // The row click costs 50, leaving 1600, raises Trainlist11 to 1 and shows the next level
        // and price.
        row.OnClick();
        Assert.Equal(1600, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Trainlist11"));
        Assert.Equal("8", row.Col.text);
        Assert.Equal("75", row.Cost.text);

        s.Prev();
        Assert.Equal(0, Global.TrainSelect);
        Assert.False(s.buttonPrev.activeSelf);
        // Seven presses from the first train reach the end of the list, where Next is hidden.
        for (int i = 0; i < 7; i++) s.Next();
        Assert.False(s.buttonNext.activeSelf);
    }

    [Fact]
    public void ShopPricesAndTopLevelsHideTheBuyButtons()
    {
        Engine.Reset();
        tgGame g = Menu(1000);
        // Prices follow the stored level: 200 for upgrade 0 at level 3, 250 at level 4, and 300
        // for upgrade 3 at level 4.
        PlayerPrefs.SetFloat("Svalue00", 3);
        PlayerPrefs.SetFloat("Svalue03", 4);
        PlayerPrefs.SetInt("Trainlist00", 4);
        PlayerPrefs.SetInt("Trainlist10", 5);
        TrainSelect s = Shop(g);
        Assert.Equal("200", s.money[0].text);
        Assert.Equal("125", s.money[1].text);
        Assert.Equal("300", s.money[3].text);
        // A row at level 5 has no buy button, and clicking a row at level 4 takes it there and
        // hides its button.
        Assert.False(s.TrainsList[1].Buybtn.activeSelf);
        TrainList row = s.TrainsList[0];
        Assert.True(row.Buybtn.activeSelf);
        row.OnClick();
        Assert.False(row.Buybtn.activeSelf);

        // One more wagon upgrade from level 4 reaches the top, hiding its button and clearing its
        // price; upgrade 0 reaches level 5 after two buys.
        s.buyUP(3);
        Assert.False(s.buybutton[3].activeSelf);
        Assert.Equal("", s.money[3].text);
        s.buyUP(0);
        Assert.Equal("250", s.money[0].text);
        s.buyUP(0);
        Assert.False(s.buybutton[0].activeSelf);
        Assert.Equal(5f, PlayerPrefs.GetFloat("Svalue00"));
    }

    [Fact]
    public void ARememberedTrainNotYetOwnedOffersNoUpgrades()
    {
        Engine.Reset();
        tgGame g = Menu(3000);
        // Train 2 is selected without store2 being owned, so the shop offers Buy and no upgrades.
        Global.TrainSelect = 2;
        TrainSelect s = Shop(g);
        Assert.True(s.Buy.activeSelf && !s.Play.activeSelf);
        Assert.All(s.buybutton, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void WagonUpgradeAfterBuyingALineChargesTheSavedScore()
    {
        Engine.Reset();
        tgGame g = Menu(6000);
        PlayerPrefs.SetFloat("Svalue03", 1);
        TrainSelect s = Shop(g);
        // Buying a line here spends 5000 of 6000 behind the shop's back; the wagon row then
        // charges 50 from the saved 1000, leaving 950, and the shop text follows.
        g.LocationBuy(0);
        s.TrainsList[0].OnClick();
        Assert.Equal(950, PlayerPrefs.GetInt("Score"));
        Assert.Equal("950", s.Score.text);
    }

    [Fact]
    public void CheatsAddMoneyResetProgressAndHideAtStart()
    {
        Engine.Reset();
        tgGame g = Menu(100);
        TrainSelect s = Shop(g);
        // The money cheat adds 5000 to the saved score and updates the shop text.
        s.CheatMoney();
        Assert.Equal(5100, PlayerPrefs.GetInt("Score"));
        Assert.Equal("5100", s.Score.text);

        GameObject money = new GameObject("Money");
        // The null entry is skipped; the listed object is hidden on the first step.
        new GameObject("Cheats").AddComponent<CheatActivator>().cheats = new[] { money, null };
        Engine.Step();
        Assert.False(money.activeSelf);

        bool built = false;
        // Registering a builder for scene "0" lets the test see that the reset reloaded it.
        Engine.Scene("0", () => built = true);
        s.CheatReset();
        // The reset deletes the saved keys at once, and the scene reload follows on the next step.
        Assert.False(PlayerPrefs.HasKey("Score") || PlayerPrefs.HasKey("levelMax"));
        Engine.Step();
        Assert.Equal("0", Application.loadedLevelName);
        Assert.True(built);
    }
}
