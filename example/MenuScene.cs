// Builds the main-menu scene in code as its scene file would hold it (there are no scene files
// here): the host's part, used by the example and the tests. Each root is built inactive and
// switched on at the end, so Awake and OnEnable see their fields set, as on a scene load.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Holds the components that callers drive or read after Build; Program clicks buttons through menu
/// and prints from menu.moneyText and panels.
/// </summary>
public class MenuScene
{
    public MainMenu menu;
    public SoundManger sound;
    public AdsIds ads;
    public ObjectSelection selection;
    public WatchVideoStore store;
    public AchievementManager achievements;
    public GameObject[] panels;

    /// <summary>
    /// Holds only the top-level objects made by Root, in creation order; the final loop of Build
    /// activates exactly these, while objects made by Child keep the state they were given.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Every component is added while its root is still inactive, so no Awake or OnEnable runs
    /// until the last loop; cbPermissionUrl is stored on AdsIds unchanged.
    /// </summary>
    public static MenuScene Build(string cbPermissionUrl)
    {
        var s = new MenuScene();

        // Made first, so its root is activated first and its Awake runs before that of any later
        // root.
        s.ads = s.Root("AdsIds").AddComponent<AdsIds>();
        s.ads.CB_permissionUrl = cbPermissionUrl;
        s.ads.chartboostId = "cb-app-id";
        s.ads.chartboostSignature = "cb-signature";
        s.ads.adMobBanner = "admob-banner";
        s.ads.adMobInterstitial = "admob-interstitial";
        s.ads.vungleId = "vungle-app-id";
        s.ads.vunglePlacementId = "vungle-placement";
        s.ads.applovinSdkKey = "applovin-sdk-key";
        s.ads.unityAdsId = "1234567";
        // Seven products that cover all five ItemType values: Cash and Pack have two products
        // each, and the other three types have one.
        s.ads.purchaseIDController = new[]
        {
            Product("coins_small", ProductType.Consumable, ItemType.Cash),
            Product("coins_big", ProductType.Consumable, ItemType.Cash),
            Product("remove_ads", ProductType.NonConsumable, ItemType.RemoveAds),
            Product("gold_small", ProductType.Consumable, ItemType.Gold),
            Product("pack_1", ProductType.NonConsumable, ItemType.Pack),
            Product("pack_2", ProductType.NonConsumable, ItemType.Pack),
            Product("unlock_all", ProductType.NonConsumable, ItemType.UnlockAll)
        };

        // The ad networks' objects, set up in Start once AdsIds.Awake has handed them their ids.
        s.Root("Lovin").AddComponent<Lovin>();
        s.Root("AdMob").AddComponent<AdMob>();
        s.Root("VungleScript").AddComponent<VungleScript>();

        // Music and effects get two separate AudioSource components on this object, so an effect
        // played by SoundManger does not replace the looping music clip.
        GameObject soundObject = s.Root("SoundManger");
        s.sound = soundObject.AddComponent<SoundManger>();
        s.sound.musicSource = soundObject.AddComponent<AudioSource>();
        s.sound.effectsSource = soundObject.AddComponent<AudioSource>();
        // Each clip carries only a name, which is enough to tell which one a source holds.
        s.sound.mainMenuClip = new AudioClip { name = "MainMenu" };
        s.sound.gamePlayClip = new AudioClip { name = "GamePlay" };
        s.sound.raceModeClip = new AudioClip { name = "Race" };
        s.sound.clubClip = new AudioClip { name = "Club" };
        s.sound.btnClickClip = new AudioClip { name = "Click" };
        s.sound.btnModeClickClip = new AudioClip { name = "ModeClick" };
        s.sound.playerHitedClip = new AudioClip { name = "Hit" };

        s.Root("MyIAPManager").AddComponent<MyIAPManager>();

        GameObject canvas = s.Root("Canvas");
        MainMenu m = s.menu = canvas.AddComponent<MainMenu>();
        m.soundManager = s.sound;
        // MainMenu and its children are made active, while every panel below is made with false,
        // so once the canvas is switched on only the main menu shows.
        m.mainMenu = Child("MainMenu", canvas);
        m.menuStart = Child("MenuStart", m.mainMenu);
        m.moneyText = Child("Money", m.mainMenu).AddComponent<Text>();
        m.removeadsbtn = Child("RemoveAdsButton", m.mainMenu);
        m.adsimage = Child("AdsImage", m.mainMenu);
        m.adsimage.AddComponent<Image>();
        m.systemMemory = Child("SystemMemory", m.mainMenu).AddComponent<Text>();
        m.modeSelection = Child("ModeSelection", canvas, false);
        m.chaseModePannel = Child("ChaseMode", canvas, false);
        m.driveModePannel = Child("DriveMode", canvas, false);
        m.shootModePannel = Child("ShootMode", canvas, false);
        m.raceModePannel = Child("RaceMode", canvas, false);
        m.stuntModePannel = Child("StuntMode", canvas, false);
        m.fightModePannel = Child("FightMode", canvas, false);
        m.settingPannel = Child("Settings", canvas, false);
        m.soundBar = Child("SoundBar", m.settingPannel).AddComponent<Slider>();
        m.soundBar.value = 1;
        // The array order is Low, Mid, High, which gives indices 0, 1 and 2.
        m.checkBoxImage = new[] { Child("LowCheck", m.settingPannel), Child("MidCheck", m.settingPannel), Child("HighCheck", m.settingPannel) };
        m.storePannel = Child("Store", canvas, false);
        // Its panel starts inactive, so WatchVideoStore.Awake, and with it Instance, waits until
        // the store is first shown.
        s.store = m.storePannel.AddComponent<WatchVideoStore>();
        s.store.money = Child("Money", m.storePannel).AddComponent<Text>();
        // These are the amounts paid by Watch1Success to Watch4Success; with 1000 coins saved,
        // Watch3Success saves 1300.
        s.store.watch1Coins = 100;
        s.store.watch2Coins = 200;
        s.store.watch3Coins = 300;
        s.store.watch4Coins = 500;
        m.loadingScreen = Child("Loading", canvas, false);
        m.loadingbar = Child("LoadingBar", m.loadingScreen).AddComponent<Image>();
        m.selectionPannel = Child("Selection", canvas, false);
        GameObject selectionObject = m.selectionPannel;
        // The menu and the builder share this one component; it sits on an inactive panel, so its
        // Awake and its OnEnable, which reads coins and locks, run only when the selection panel
        // opens.
        s.selection = m.selection = selectionObject.AddComponent<ObjectSelection>();
        s.selection.selectionCamera = Child("SelectionCamera", selectionObject).transform;
        s.selection.moneyText = Child("Money", selectionObject).AddComponent<Text>();
        // Three locks make items 0 to 2, and unlockalldone unlocks exactly these.
        s.selection.locks = new[] { Child("Lock0", selectionObject), Child("Lock1", selectionObject), Child("Lock2", selectionObject) };
        // A single pack: Unlockpack(0) unlocks items 1 and 2, and any other packNum is outside
        // packs.
        s.selection.packs = new[] { new ObjectSelection.ItemPack { items = new[] { 1, 2 } } };
        m.lostDataPannel = Child("LostData", canvas, false);

        m.achivement = Child("Achievements", canvas, false);
        // On the canvas, which is active while the menu shows, so the badge is counted at start.
        s.achievements = canvas.AddComponent<AchievementManager>();
        s.achievements.achivementPannel = m.achivement;
        s.achievements.money = Child("Money", m.achivement).AddComponent<Text>();
        s.achievements.achivementContainer = Child("Content", m.achivement);
        // A child of mainMenu rather than of the achievements panel, so the badge shows along with
        // the main menu.
        s.achievements.notificationCircle = Child("Badge", m.mainMenu);
        s.achievements.notificationCircleText = Child("Count", s.achievements.notificationCircle).AddComponent<Text>();
        // Built by AchievementRow outside every root, so the final activation loop does not touch
        // this row.
        s.achievements.achivementPrefeb = AchievementRow();
        // Each Achievement call builds its own pair of icon sprites, so no two entries share a
        // Sprite object.
        s.achievements.Achievements = new[]
        {
            Achievement("DIE 10 TIME", "Die ten times.", 10, 100),
            Achievement("FIND ALL POINT", "Find every point of the city.", 20, 200),
            Achievement("COMPLETE LEVEL 5", "Reach five points.", 5, 150),
            Achievement("GO TO FITNESS", "Visit the gym.", 1, 50),
            Achievement("GO FOR DANCE", "Visit the club.", 1, 50)
        };

        // MenuStart sits inside MainMenu, so it counts as shown only while MainMenu is also
        // active; the Loading screen is not listed, so Program never reports it.
        s.panels = new[] { m.mainMenu, m.menuStart, m.modeSelection, m.chaseModePannel, m.driveModePannel, m.shootModePannel, m.raceModePannel,
            m.stuntModePannel, m.fightModePannel, m.settingPannel, m.storePannel, m.selectionPannel, m.lostDataPannel, m.achivement };

        // Activating in roots order runs each root's Awake and OnEnable with every field already
        // set; active children follow their root, and inactive ones stay off.
        foreach (GameObject root in s.roots)
            root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Inactive from the start and recorded in roots, so Build can switch it on last.
    /// </summary>
    GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// active sets only this object's own state; an active child still stays hidden while its
    /// parent or root is inactive.
    /// </summary>
    public static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static PurchaseID_Controller Product(string id, ProductType type, ItemType item)
    {
        return new PurchaseID_Controller { purchaseID = id, purchaseableType = type, itemType = item };
    }

    static Achievement Achievement(string name, string description, float target, int reward)
    {
        return new Achievement
        {
            Name = name, Description = description, TargetProgress = target, RewardPoints = reward,
            IconIncomplete = new Sprite { name = "Incomplete" }, IconComplete = new Sprite { name = "Complete" }
        };
    }

    // One row of the achievements list, kept out of the scene as a prefab asset.
    public static GameObject AchievementRow()
    {
        GameObject row = Engine.Prefab(new GameObject("AchievementRow"));
        AchievementItem item = row.AddComponent<AchievementItem>();
        item.image = Child("Icon", row).AddComponent<Image>();
        item.name = Child("Name", row).AddComponent<Text>();
        item.Description = Child("Description", row).AddComponent<Text>();
        item.rewardText = Child("Reward", row).AddComponent<Text>();
        item.progressSlider = Child("Progress", row).AddComponent<Image>();
        // The progress bar starts empty, since a fillAmount of 0 draws none of the image.
        item.progressSlider.fillAmount = 0;
        item.claimBtn = Child("ClaimButton", row, false);
        return row;
    }
}
