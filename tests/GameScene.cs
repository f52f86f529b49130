/*
 * Builds the objects that GameController and the other in-game scripts read, wires their fields
 * and hands the result to the tests. Load resets the shared state and sets the mode and level
 * first; the constructor builds sound, UI, the AI camera and achievements; Game() adds the
 * controller with its prefabs and per-mode handlers; Show then switches the roots on in the order
 * they were made. The static helpers build single objects for tests: inactive ones, children,
 * placed transforms, tagged objects, trigger messages and prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The in-game scene built in code as its scene file holds it: roots built inactive, fields set,
// then switched on by Show (Awake/OnEnable) and one frame (Start).
public class GameScene
{
    public SoundManger sound;
    public GameUI ui;
    public VehicleCamera vehicleCamera;
    public FadeInFadeOut fade;
    public GameController game;
    /// <summary>
    /// Every object made by Root, in creation order; Show activates only these, so an object from
    /// Off alone stays off unless a script switches it on.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Mode and level are set before the constructor and Show, so the scripts read them when they
    /// wake; the three singletons are set to null, so the scene built next starts without any.
    /// </summary>
    public static GameScene Load(int mode = 0, int level = 0)
    {
        Fx.Reset();
        GlobalConstant.Mode = mode;
        GlobalConstant.currentLevel = level;
        GameController.Instance = null;
        AIContoller.manager = null;
        SoundManger.Instance = null;
        return new GameScene();
    }

    /// <summary>
    /// These roots are made before GameController's, so Show switches them on before the
    /// controller. Children made by Child are active under their inactive roots and wake with them;
    /// only the fade's Black panel is built off.
    /// </summary>
    public GameScene()
    {
        GameObject so = Root("SoundManger");
        sound = so.AddComponent<SoundManger>();
        sound.musicSource = so.AddComponent<AudioSource>();
        sound.effectsSource = so.AddComponent<AudioSource>();
        sound.gamePlayClip = new AudioClip { name = "GamePlay" };
        sound.raceModeClip = new AudioClip { name = "Race" };
        sound.playerHitedClip = new AudioClip { name = "Hit" };

        GameObject canvas = Root("GameUI");
        ui = canvas.AddComponent<GameUI>();
        ui.targetKill = Child("TargetKill", canvas).AddComponent<Text>();
        ui.panels.money = Child("Money", canvas).AddComponent<Text>();
        fade = Child("Fade", canvas).AddComponent<FadeInFadeOut>();
        fade.panel = Child("Black", fade.gameObject, false);

        GameObject ai = Root("AIContoller");
        vehicleCamera = Child("VehicleCamera", ai).AddComponent<VehicleCamera>();
        ai.AddComponent<AIContoller>().vehicleCamera = vehicleCamera;

        AchievementManager am = Root("Achievements").AddComponent<AchievementManager>();
        am.notificationCircle = Child("Badge", am.gameObject);
        am.notificationCircleText = am.notificationCircle.AddComponent<Text>();
        am.achivementPrefeb = MenuScene.AchievementRow();
        // Four achievements built from their names, each with a target progress of 10.
        am.Achievements = Array.ConvertAll(new[] { "DIE 10 TIME", "FIND ALL POINT", "COMPLETE LEVEL 5", "GO TO FITNESS" },
            n => new Achievement { Name = n, TargetProgress = 10 });
    }

    /// <summary>
    /// The tag is set before the object is registered, so it is in place when Show wakes it.
    /// </summary>
    public GameObject Root(string name, string tag = "Untagged")
    {
        GameObject go = Off(name);
        go.tag = tag;
        roots.Add(go);
        return go;
    }

    public void Show()
    {
        foreach (GameObject root in roots)
            root.SetActive(true);
        Engine.Frame();
    }

    public static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(string name, GameObject parent, bool active = true)
    {
        return MenuScene.Child(name, parent, active);
    }

    /// <summary>
    /// Active at once, unlike Off objects, and only the yaw is set: At("Start1", 1, 2, 3, 90)
    /// stands at (1, 2, 3) turned 90 degrees about y.
    /// </summary>
    public static Transform At(string name, float x, float y, float z, float yaw = 0)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, y, z);
        t.rotation = Quaternion.Euler(0, yaw, 0);
        return t;
    }

    public static float Progress(string achievement)
    {
        return Data.Instance.GetAchievementProgressData(achievement);
    }

    // Delivers a trigger message as the host does, with the other object's collider.
    public static GameObject Touch(GameObject receiver, GameObject other, string message = "OnTriggerEnter")
    {
        receiver.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<CapsuleCollider>());
        return other;
    }

    public static GameObject Tagged(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }

    /// <summary>
    /// Registered with Engine.Prefab, and the tests find its copies as "Player(Clone)"; the arrow
    /// and both guns are child objects.
    /// </summary>
    public static GameObject Player(string name = "Player")
    {
        GameObject p = Engine.Prefab(new GameObject(name) { tag = "Player" });
        p.AddComponent<Rigidbody>();
        p.AddComponent<Animator>();
        p.AddComponent<CapsuleCollider>();
        p.AddComponent<HeadLookController>();
        p.AddComponent<ArrowManager>().arrow = Child("Arrow", p);
        p.AddComponent<ThirdPersonUserControl>().guns = new[] { Child("Pistol", p), Child("Rifle", p) };
        p.AddComponent<HealthController>();
        return p;
    }

    /// <summary>
    /// The camera settings grow with distance: height is half of it and Angle three times it, so
    /// Racer (6) gives 3 and 18, the values Drives expects on the vehicle camera.
    /// </summary>
    static GameObject Car(string name, float distance)
    {
        GameObject car = Engine.Prefab(new GameObject(name));
        car.AddComponent<Rigidbody>();
        car.AddComponent<InfoItem>().isPlayer = true;
        car.AddComponent<CarComponents>().cameraViewSetting = new CarComponents.CameraViewSetting { distance = distance, height = distance / 2, Angle = distance * 3 };
        return car;
    }

    /// <summary>
    /// One inactive object per level, named name0 and name1, indexed by the level number.
    /// </summary>
    static GameObject[] Two(string name)
    {
        return new[] { Off(name + "0"), Off(name + "1") };
    }

    // Level 1 of every mode starts at (1, 2, 3) facing 90 degrees; the chosen car and character are
    // the second ones.
    public GameController Game()
    {
        // Added as the last root, so in Show the controller wakes after everything the constructor
        // built. Both selections are 1, which picks Racer and Hero; per-level arrays use index 1
        // at level 1, while handlers with a single position use pos[1] at every level.
        game = Root("GameController").AddComponent<GameController>();
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        PlayerPrefs.SetInt("SelectedCharacter", 1);
        game.player = new[] { Player(), Player("Hero") };
        game.playerCar = new[] { Car("Car", 4), Car("Racer", 6) };
        game.Canvas = Off("Canvas");
        game.camera = Off("Camera");
        Transform[] pos = { At("Start0", 0, 0, 0), At("Start1", 1, 2, 3, 90) };
        float[] yaw = { 0, 90 };
        game.chaseModeHandler = new GameController.ChaseModeHandler { enviornment = Off("Chase"), playerCarPos = pos, player_y = yaw, finisedPoint = Two("Finish") };
        game.megaRampHandler = new GameController.MegaRampHandler
        {
            enviorment = Off("MegaRamp"), Ramps = new[] { Engine.Prefab(new GameObject("Ramp")) }, envPos = pos[0], playerCarPos = pos[1],
            player_y = 90, monsterTruck = new[] { Car("Truck", 8) }, funnyVehicle = new[] { Car("Funny", 10) }
        };
        // At level 1 this gives 8 targets, 40 bullets and 60 seconds, the values the shooting test
        // reads back.
        game.shootingModeHandler = new GameController.ShootingModeHandler
        {
            enviornment = Off("Shooting"), playerPos = pos, player_y = yaw, totalTagert = new[] { 3, 8 }, totalBullets = new[] { 10, 40 },
            totaltime = new[] { 30f, 60f }, shootObject = Two("Targets")
        };
        game.racingModeHandler = new GameController.RacingModeHandler
        {
            enviornment = Off("Track"), playerPos = pos[1], player_y = 90, gamePlayUI = Off("RaceUI"), firstCheckPoint = At("Check1", 0, 0, 50),
            postionManager = Off("Positions")
        };
        game.openWorldHandler = new GameController.OpenWorldHandler
        {
            enviorment = Off("City"), playerPos = pos[1], player_y = 90, AIControl = Off("Traffic"), firstPoint = Off("FirstPoint"),
            vehicleFirst = new[] { Off("Bike") }
        };
        game.stuntModeHandler = new GameController.StuntModeHandler { enviorment = Off("Stunts"), levelStunts = Two("Stunt"), playerPos = new[] { pos[0].gameObject, pos[1].gameObject } };
        return game;
    }
}
