/*
 * Tests the menu scene, level selection, loading, intro and game-over screens through button
 * handlers, timed engine runs and saved prefs. Fx gives every test a common start. Reset clears
 * the engine, GlobalConstant, ad settings and the static singletons. Menu builds the menu scene
 * and runs it briefly. Add creates a component with its fields filled before activation. Active
 * reads the own active flags of an array. Each test calls Fx.Reset first, so statics set by an
 * earlier test are cleared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

static class Fx
{
    public static void Reset()
    {
        Engine.Reset();
        // Every public field of GlobalConstant goes back to its default: value types get a fresh
        // zero instance (0 or false) and reference types get null. SetValue receives null as its
        // target, which reflection accepts only for static fields.
        foreach (var f in typeof(GlobalConstant).GetFields())
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        AdsIds.adsCount = 0;
        AdsIds.CB_Promotion = false;
        MyIAPManager.purchaseIDController = null;
        Lovin.sdkKey = null;
        VungleScript.vunglePlacementID = null;
        // Singleton fields are nulled so objects from an earlier test can't be reached through
        // them.
        GameUI.Instance = null;
        WatchVideoStore.Instance = null;
        ObjectSelection.Instance = null;
        AchievementUpdater.instance = null;
    }

    public static MenuScene Menu(string url = "file:///nonexistent.json")
    {
        MenuScene s = MenuScene.Build(url);
        // The 0.1 s run means callers see the scene after its first stretch of running time.
        Engine.Run(0.1f);
        return s;
    }

    // A scene object built inactive, its fields set, then switched on as a scene load does.
    public static T Add<T>(string name, Action<T> set = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // Unity runs Awake and OnEnable on an inactive object only when it is activated, so both
        // see the fields set here.
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Captures console output written while a runs. The finally block restores the old writer even
    /// if a throws; the captured text is returned only when a completes.
    /// </summary>
    public static string Log(Action a)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try
        {
            a();
        }
        finally
        {
            Console.SetOut(old);
        }
        return w.ToString();
    }

    /// <summary>
    /// activeSelf is each object's own flag and ignores inactive parents.
    /// </summary>
    public static bool[] Active(GameObject[] gos) => Array.ConvertAll(gos, g => g.activeSelf);
}

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsOpenTheirScreens()
    {
        Fx.Reset();
        Data.Instance.SetCoins(300);
        MenuScene s = Fx.Menu();
        MainMenu m = s.menu;
        Assert.Equal("300", m.moneyText.text);
        Assert.True(s.sound.musicSource.isPlaying);
        Assert.Equal("MainMenu", s.sound.musicSource.clip.name);
        // Play is pressed after choosing chase mode; BtnStoreback closes the store it opens and
        // also hides the chase panel.
        m.BtnClick("BtnChaseMode");
        m.BtnClick("btnPlay");
        Assert.Equal((true, false), (m.storePannel.activeSelf, m.mainMenu.activeSelf));
        m.BtnClick("BtnStoreback");
        Assert.Equal((false, true, false), (m.storePannel.activeSelf, m.mainMenu.activeSelf, m.chaseModePannel.activeSelf));
        m.BtnClick("btnSetting");
        Assert.Equal((true, false), (m.settingPannel.activeSelf, m.menuStart.activeSelf));
        m.BtnClick("btnBackSetting");
        Assert.Equal((false, true), (m.settingPannel.activeSelf, m.menuStart.activeSelf));
        m.BtnClick("BtnAchivement");
        Assert.Equal((true, false), (m.achivement.activeSelf, m.mainMenu.activeSelf));
        m.BtnClick("btnRateUs");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Engine.OpenedUrl);
        bool[] before = Fx.Active(s.panels);
        // Lowercase "btnplay" is a different name from "btnPlay"; the test expects it to change no
        // panel and load no scene.
        m.BtnClick("btnplay");
        Engine.Frame();
        Assert.Equal(before, Fx.Active(s.panels));
        Assert.Null(Engine.LoadedScene);
    }

    /// <summary>
    /// Each row gives a mode button, the Mode it sets and the panel index it opens; BtnStuntMode,
    /// for example, sets Mode 7 and shows panel 7.
    /// </summary>
    [Theory]
    [InlineData("BtnChaseMode", 1, 3)]
    [InlineData("BtnDriveMode", 2, 4)]
    [InlineData("BtnShootMode", 3, 5)]
    [InlineData("BtnRaceMode", 4, 6)]
    [InlineData("BtnStuntMode", 7, 7)]
    public void StoreBackReturnsToTheModePanel(string button, int mode, int panel)
    {
        Fx.Reset();
        MenuScene s = Fx.Menu();
        s.menu.BtnClick("BtnChaseMode");
        s.menu.BtnClick(button);
        Assert.Equal(mode, GlobalConstant.Mode);
        Assert.True(s.panels[panel].activeSelf);
        s.menu.BtnClick("BtnStore");
        Assert.Equal((true, false), (s.menu.storePannel.activeSelf, s.panels[panel].activeSelf));
        s.menu.BtnClick("BtnStoreback");
        // After leaving the store, only the mode panel and panel 1 are expected to be active, so
        // back returns to the mode screen.
        bool[] shown = new bool[s.panels.Length];
        shown[panel] = true;
        shown[1] = true;
        Assert.Equal(shown, Fx.Active(s.panels));
    }

    [Fact]
    public void QualityButtonsCheckOneBoxAndSaveTheLevel()
    {
        Fx.Reset();
        MenuScene s = Fx.Menu();
        string[] names = { "LowQuality", "MidQuality", "HighQuality" };
        // The order 1, 0, 2 moves the check every time, so each click must also clear the box that
        // was checked before.
        foreach (int q in new[] { 1, 0, 2 })
        {
            s.menu.BtnClick(names[q]);
            Assert.Equal((q, q), (QualitySettings.GetQualityLevel(), Data.Instance.GetQuailty()));
            Assert.Equal(new[] { q == 0, q == 1, q == 2 }, Fx.Active(s.menu.checkBoxImage));
        }
        // After a reload with quality forced to 0, the rebuilt menu restores level 2, the last one
        // saved, and checks only its box.
        SceneManager.LoadScene("MainMenu");
        QualitySettings.SetQualityLevel(0);
        s = Fx.Menu();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { false, false, true }, Fx.Active(s.menu.checkBoxImage));
    }

    [Fact]
    public void LevelButtonAsksForLoadingSceneAndOpenWorldForIndexTwo()
    {
        Fx.Reset();
        MenuScene s = Fx.Menu();
        s.menu.BtnClick("BtFightMode");
        Assert.Equal((5, true), (GlobalConstant.Mode, s.menu.fightModePannel.activeSelf));
        s.menu.LevelBtnClick(3);
        Assert.Equal((3, "LoadingScene"), (GlobalConstant.currentLevel, Engine.LoadedScene));
        // Open world loads scene "2", the index given as a string.
        Fx.Menu().menu.BtnClick("BtOpenWorldMode");
        Assert.Equal((6, "2"), (GlobalConstant.Mode, Engine.LoadedScene));
        // Cleared so the next load can be seen. Mode still holds 6 because no Reset runs in
        // between, and PlayPrevious loads "2" again.
        Engine.LoadedScene = null;
        Fx.Menu().menu.BtnClick("PlayPrevious");
        Assert.Equal("2", Engine.LoadedScene);
    }

    /// <summary>
    /// Mode 5 maps to LoadingScene itself, so for that row both checks read the same name.
    /// </summary>
    [Theory]
    [InlineData(1, "Chasing")]
    [InlineData(2, "MegaRamp")]
    [InlineData(3, "OpenShooting")]
    [InlineData(4, "Racing")]
    [InlineData(5, "LoadingScene")]
    [InlineData(6, "OpenWorld")]
    [InlineData(7, "StuntMode")]
    public void LoadingSceneLoadsTheModeSceneOneSecondLater(int mode, string scene)
    {
        Fx.Reset();
        SceneManager.LoadScene("LoadingScene");
        GlobalConstant.Mode = mode;
        Fx.Add<LoadingScene>("Loading");
        // Runs of 0.96 s and then 0.06 s bracket the one-second delay.
        Engine.Run(0.96f);
        Assert.Equal("LoadingScene", Engine.LoadedScene);
        Engine.Run(0.06f);
        Assert.Equal(scene, Engine.LoadedScene);
    }

    /// <summary>
    /// A saved value of 1 opens two levels: for Chasing the buttons read true, true, false and the
    /// locks read the reverse. The Driving row saves under the Chase key and expects no level open.
    /// </summary>
    [Theory]
    [InlineData(LevelSelection.Mode.Chasing, "Chase", 2)]
    [InlineData(LevelSelection.Mode.Shooting, "Shoot", 2)]
    [InlineData(LevelSelection.Mode.Racing, "Race", 2)]
    [InlineData(LevelSelection.Mode.Fighting, "Fight", 2)]
    [InlineData(LevelSelection.Mode.Stunt, "Stunt", 2)]
    [InlineData(LevelSelection.Mode.Driving, "Chase", 0)]
    public void LevelSelectionOpensLevelsUpToTheRecord(LevelSelection.Mode mode, string key, int open)
    {
        Fx.Reset();
        PlayerPrefs.SetInt("UnlockLevelMode" + key, 1);
        LevelSelection l = Fx.Add<LevelSelection>("Levels", x =>
        {
            x.mode = mode;
            x.levelButtons = new GameObject[3];
            x.locksImg = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                x.levelButtons[i] = MenuScene.Child("Level" + i, x.gameObject, false);
                x.locksImg[i] = MenuScene.Child("Lock" + i, x.gameObject);
            }
        });
        bool[] opened = { open > 0, open > 1, false };
        Assert.Equal(opened, Fx.Active(l.levelButtons));
        Assert.Equal(Array.ConvertAll(opened, o => !o), Fx.Active(l.locksImg));
    }

    [Fact]
    public void LostDataYesDeletesSavesAndNoOnlyCloses()
    {
        Fx.Reset();
        Data.Instance.SetCoins(500);
        Data.Instance.SetItemUnlocked(1, true);
        MenuScene s = Fx.Menu();
        MainMenu m = s.menu;
        // Opening selection shows the saved 500 coins and hides only lock 1, the item marked
        // unlocked.
        m.selectionPannel.SetActive(true);
        Assert.Equal("500", s.selection.moneyText.text);
        Assert.Equal(new[] { true, false, true }, Fx.Active(s.selection.locks));
        Transform cam = s.selection.selectionCamera;
        Vector3 start = cam.position;
        // Moved so the Yes path can be seen putting the camera back.
        cam.position = new Vector3(4, 1, 2);
        m.selectionPannel.SetActive(false);
        m.lostDataPannel.SetActive(true);
        // No only closes the panel and returns to the main menu; the coins stay at 500.
        m.BtnClick("btnNo");
        Assert.Equal((false, true, false), (m.lostDataPannel.activeSelf, m.mainMenu.activeSelf, m.selectionPannel.activeSelf));
        Assert.Equal(500, Data.Instance.GetCoins());
        m.lostDataPannel.SetActive(true);
        // Yes deletes the saved coins, opens selection, returns the camera to its start, and shows
        // 0 coins with every lock back.
        m.BtnClick("btnYes");
        Assert.Equal((false, false, true), (m.lostDataPannel.activeSelf, m.mainMenu.activeSelf, m.selectionPannel.activeSelf));
        Assert.False(PlayerPrefs.HasKey("Coins"));
        Assert.Equal(start, cam.position);
        Assert.Equal("0", s.selection.moneyText.text);
        Assert.Equal(new[] { true, true, true }, Fx.Active(s.selection.locks));
    }

    [Fact]
    public void AchievementsCompleteClaimAndStayClaimed()
    {
        Fx.Reset();
        Data.Instance.SetCoins(100);
        // One achievement has progress and is unclaimed, and one is full and already claimed, so
        // the notification circle starts at 1.
        Data.Instance.SetAchievementProgressData("GO TO FITNESS", 1);
        Data.Instance.SetAchievementProgressData("DIE 10 TIME", 10);
        Data.Instance.SetAchievemenClaim("isDIE 10 TIME", true);
        MenuScene s = Fx.Menu();
        AchievementManager a = s.achievements;
        Assert.Equal((true, "1"), (a.notificationCircle.activeSelf, a.notificationCircleText.text));
        s.menu.BtnClick("BtnAchivement");
        Engine.Frame();
        var rows = a.achivementList;
        Assert.Equal(5, rows.Count);
        Assert.Equal(("FIND ALL POINT", "Find every point of the city.", "200"), (rows[1].name.text, rows[1].Description.text, rows[1].rewardText.text));
        Assert.Same(a.achivementContainer.transform, rows[1].transform.parent);
        Assert.Equal(("Complete", "Incomplete"), (rows[0].image.sprite.name, rows[1].image.sprite.name));
        // Row 0 shows the Complete sprite but no claim button; row 3 is the only row to claim.
        Assert.Equal(new[] { false, false, false, true, false }, rows.ConvertAll(r => r.claimBtn.activeSelf).ToArray());
        // The check runs before each Add, so row 2's button stays hidden through four adds. The
        // fifth add, plus a frame, completes the row and raises the count to 2.
        for (int i = 0; i < 5; i++)
        {
            Assert.False(rows[2].claimBtn.activeSelf);
            AchievementUpdater.Instance.Add("COMPLETE LEVEL 5", 1);
        }
        Engine.Frame();
        Assert.Equal((true, 1f, "Complete"), (rows[2].claimBtn.activeSelf, rows[2].progressSlider.fillAmount, rows[2].image.sprite.name));
        Assert.Equal("2", a.notificationCircleText.text);
        // Claiming row 3 pays 50: coins go from 100 to 150 in both money texts, and the count
        // drops back to 1.
        rows[3].ClaimBtn();
        Engine.Frame();
        Assert.Equal((150, "150", "150"), (Data.Instance.GetCoins(), s.menu.moneyText.text, a.money.text));
        Assert.Equal((false, "1"), (rows[3].claimBtn.activeSelf, a.notificationCircleText.text));
        // After a reload the claims persist: row 3 stays claimed and row 2 is still claimable.
        // Claiming row 2 leaves nothing to claim, so the circle hides.
        SceneManager.LoadScene("MainMenu");
        s = Fx.Menu();
        s.menu.BtnClick("BtnAchivement");
        Engine.Frame();
        rows = s.achievements.achivementList;
        Assert.Equal(new[] { false, false, true, false, false }, rows.ConvertAll(r => r.claimBtn.activeSelf).ToArray());
        Assert.Equal("1", s.achievements.notificationCircleText.text);
        rows[2].ClaimBtn();
        Engine.Frame();
        Assert.False(s.achievements.notificationCircle.activeSelf);
    }

    [Fact]
    public void IntroLoaderFillsTheBarThenLoadsGamePlay()
    {
        Fx.Reset();
        LevelLoader l = Fx.Add<LevelLoader>("Intro", x =>
        {
            x.timeline = MenuScene.Child("Timeline", x.gameObject).AddComponent<PlayableDirector>();
            x.loadingPannel = MenuScene.Child("Loading", x.gameObject, false);
            x.SkipButton = MenuScene.Child("Skip", x.gameObject);
            x.loagingBar = MenuScene.Child("Bar", x.loadingPannel).AddComponent<Image>();
            x.loagingBar.fillAmount = 0;
        });
        Assert.Equal(PlayState.Paused, l.timeline.state);
        Engine.Run(0.5f);
        // LoadScene shows the loading panel and hides Skip. GamePlay loads between 1.56 s and 1.66
        // s later, with the bar near 0.8 and FirstTimeRun saved as 1 only then.
        l.LoadScene();
        Assert.Equal((true, false), (l.loadingPannel.activeSelf, l.SkipButton.activeSelf));
        Engine.Run(1.56f);
        Assert.Null(Engine.LoadedScene);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTimeRun"));
        Engine.Run(0.1f);
        Assert.InRange(l.loagingBar.fillAmount, 0.8f, 0.82f);
        Assert.Equal(("GamePlay", 1), (Engine.LoadedScene, PlayerPrefs.GetInt("FirstTimeRun")));
    }

    [Fact]
    public void GameOverTextTypesThenReloadsTheScene()
    {
        Fx.Reset();
        // Scene 3 is loaded and LoadedScene is cleared, so a later "3" can only come from the
        // game-over reload.
        SceneManager.LoadScene(3);
        Engine.LoadedScene = null;
        Text t = Fx.Add<GameOvertTextType>("GameOver", g =>
        {
            g.txt = g.gameObject.AddComponent<Text>();
            g.txt.text = "LOST";
        }).txt;
        // One letter shows at once, two by 0.2 s and all four by 0.6 s; the reload follows between
        // 2.7 s and 2.82 s in total.
        Assert.Equal("L", t.text);
        Engine.Run(0.2f);
        Assert.Equal("LO", t.text);
        Engine.Run(0.4f);
        Assert.Equal("LOST", t.text);
        Engine.Run(2.1f);
        Assert.Null(Engine.LoadedScene);
        Engine.Run(0.12f);
        Assert.Equal("3", Engine.LoadedScene);
    }

    [Fact]
    public void AdsTestSwitchesPanelsAndPlays()
    {
        Fx.Reset();
        AdsTest a = Fx.Add<AdsTest>("AdsTest", x =>
        {
            x.MainMenuPannel = MenuScene.Child("Main", x.gameObject);
            x.selectionPannel = MenuScene.Child("Selection", x.gameObject, false);
        });
        // Each button swaps the two panels, and the gameplay button loads GamePlay.
        a.BtnSelection();
        Assert.Equal((false, true), (a.MainMenuPannel.activeSelf, a.selectionPannel.activeSelf));
        a.BtnMainMenu();
        Assert.Equal((true, false), (a.MainMenuPannel.activeSelf, a.selectionPannel.activeSelf));
        a.BtnGamePlay();
        Assert.Equal("GamePlay", Engine.LoadedScene);
    }
}
