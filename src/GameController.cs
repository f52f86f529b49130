/*
 * Builds one play session for the mode in GlobalConstant.Mode. Awake publishes the instance and
 * resets the shared GlobalConstant counters and flags, so Start's per-mode values write over clean
 * state. Start turns on that mode's environment, spawns the player prefab at the mode's position
 * (usually chosen by GlobalConstant.currentLevel), aims the vehicle camera from the car's
 * cameraViewSetting, and starts the mode's sound. The nested serializable handler classes hold the
 * scene objects and per-level arrays that each mode reads. Pressing R lifts the spawned player,
 * gated by a flag that a delayed ResetTimer reopens.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this controller; a later controller's Awake would
    /// replace it.
    /// </summary>
    public static GameController Instance;
    public ChaseModeHandler chaseModeHandler;
    public MegaRampHandler megaRampHandler;
    public ShootingModeHandler shootingModeHandler;
    public RacingModeHandler racingModeHandler;
    public StuntModeHandler stuntModeHandler;
    public OpenWorldHandler openWorldHandler;

    /// <summary>
    /// player is indexed by the selected character in mode 6 and always by element 0 in mode 3;
    /// playerCar is indexed by Data.Instance.GetSelectedVehicle() in modes 1, 2 (vehicle type 3), 4
    /// and 7.
    /// </summary>
    public GameObject[] player;
    public GameObject[] playerCar;
    public GameObject Canvas;
    public GameObject mainControlPannel;
    public GameObject camera;

    /// <summary>
    /// Assigned only in modes 2, 3 and 6 (through SceneActive); in the other modes it stays null.
    /// </summary>
    [HideInInspector]
    public GameObject CompleteScene;
    [HideInInspector]
    public Transform MainPlayer;
    /// <summary>
    /// Filled only in mode 6, from the spawned character.
    /// </summary>
    [HideInInspector]
    public ArrowManager arrowManager;
    /// <summary>
    /// Awake runs before Start, so these resets happen first and shooting mode can then write its
    /// level's bullets, time and target count over them.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        GlobalConstant.isWorngWay = false;
        GlobalConstant.isGameSuccess = false;
        GlobalConstant.totalKill = 0;
        GlobalConstant.targetKill = 0;
        GlobalConstant.totalBulletSM = 0;
        GlobalConstant.totalTime = 0.0f;
        GlobalConstant.mainscene = true;
    }

    void Start()
    {
        // Mode 5 has an empty case, and no other unmatched value has a case either, so nothing is
        // spawned and playerObj stays null.
        switch (GlobalConstant.Mode)
        {
            case 1:
                chaseModeHandler.enviornment.SetActive(true);
                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                // currentLevel indexes playerCarPos, player_y and finisedPoint together, so each
                // array needs an entry for every level; level 2 uses element 2 of all three.
                playerObj = Instantiate(playerCar[Data.Instance.GetSelectedVehicle()], chaseModeHandler.playerCarPos[GlobalConstant.currentLevel].transform.position, Quaternion.Euler(0, chaseModeHandler.player_y[GlobalConstant.currentLevel], 0));
                MainPlayer = playerObj.transform;
                // The spawned prefab must carry CarComponents, because the next lines copy its
                // camera distance, height and angle into the shared vehicle camera.
                carComponents = playerObj.GetComponent<CarComponents>();
                chaseModeHandler.finisedPoint[GlobalConstant.currentLevel].SetActive(true);
                AIContoller.manager.vehicleCamera.target = MainPlayer;
                AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
                AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
                AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;

                camera.SetActive(true);
                SoundManger.Instance.RaceModeSoundplay();
                break;

            case 2:
                // The int overload of Random.Range excludes its upper bound, so with 3 ramp
                // prefabs the index is 0, 1 or 2.
                CompleteScene = Instantiate(megaRampHandler.Ramps[UnityEngine.Random.Range(0, megaRampHandler.Ramps.Length)],
                    megaRampHandler.envPos.transform.position,
                    megaRampHandler.envPos.transform.rotation);

                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                // vehcile player spawn
                switch (GlobalConstant.vehicleType)
                {
                    case 1:
                        playerObj = Instantiate(megaRampHandler.monsterTruck[UnityEngine.Random.Range(0, megaRampHandler.monsterTruck.Length)],
                                                       megaRampHandler.playerCarPos.transform.position,
                                                       Quaternion.Euler(0, megaRampHandler.player_y, 0));
                        break;

                    case 2:
                        playerObj = Instantiate(megaRampHandler.funnyVehicle[UnityEngine.Random.Range(0, megaRampHandler.funnyVehicle.Length)],
                                                megaRampHandler.playerCarPos.transform.position,
                                                Quaternion.Euler(0, megaRampHandler.player_y, 0));
                        break;

                    case 3:
                        playerObj = Instantiate(playerCar[Data.Instance.GetSelectedVehicle()],
                                                megaRampHandler.playerCarPos.transform.position,
                                                Quaternion.Euler(0, megaRampHandler.player_y, 0));
                        break;
                }
                // Same camera hookup as chase mode, applied to whichever vehicle was spawned
                // above.
                MainPlayer = playerObj.transform;
                carComponents = playerObj.GetComponent<CarComponents>();
                AIContoller.manager.vehicleCamera.target = MainPlayer;
                AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
                AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
                AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;

                camera.SetActive(true);
                megaRampHandler.enviorment.SetActive(true);
                SoundManger.Instance.RaceModeSoundplay();

                break;

            case 3:
                // The environment is a scene object that is switched on and recorded as
                // CompleteScene, not instantiated. This mode does not set MainPlayer or
                // carComponents.
                shootingModeHandler.enviornment.SetActive(true);
                CompleteScene = shootingModeHandler.enviornment;
                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                // The on-foot shooter always uses the first player prefab, whatever character is
                // selected.
                playerObj = Instantiate(player[0], shootingModeHandler.playerPos[GlobalConstant.currentLevel].transform.position, Quaternion.Euler(0, shootingModeHandler.player_y[GlobalConstant.currentLevel], 0));
                shootingModeHandler.shootObject[GlobalConstant.currentLevel].SetActive(true);
                GlobalConstant.totalBulletSM = shootingModeHandler.totalBullets[GlobalConstant.currentLevel];
                // Ammo starts equal to the level's bullet total. For example, totalBullets[1] = 30
                // gives totalBulletSM = 30 and ammoCount = 30 on level 1.
                GlobalConstant.ammoCount = GlobalConstant.totalBulletSM;
                GlobalConstant.totalTime = shootingModeHandler.totaltime[GlobalConstant.currentLevel];
                GlobalConstant.targetKill = shootingModeHandler.totalTagert[GlobalConstant.currentLevel];
                // The camera object is not switched on here; it is only turned to the same yaw as
                // the spawned player.
                camera.transform.rotation = Quaternion.Euler(0, shootingModeHandler.player_y[GlobalConstant.currentLevel], 0);
                // Concatenating with an empty string turns the int target count into the label
                // text.
                GameUI.Instance.targetKill.text = shootingModeHandler.totalTagert[GlobalConstant.currentLevel] + "";
                SoundManger.Instance.GamePlay();
                break;

            case 4:
                racingModeHandler.enviornment.SetActive(true);
                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                playerObj = Instantiate(playerCar[Data.Instance.GetSelectedVehicle()],
                                        racingModeHandler.playerPos.transform.position,
                                        Quaternion.Euler(0, racingModeHandler.player_y, 0));
                MainPlayer = playerObj.transform;
                // The car's InfoItem is kept on the handler and starts aimed at the first
                // checkpoint.
                racingModeHandler.infoItem = MainPlayer.GetComponent<InfoItem>();
                MainPlayer.GetComponent<InfoItem>().target = racingModeHandler.firstCheckPoint;
                racingModeHandler.postionManager.SetActive(true);
                carComponents = playerObj.GetComponent<CarComponents>();
                AIContoller.manager.vehicleCamera.target = MainPlayer;
                AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
                AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
                AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;

                camera.SetActive(true);
                // Invoke by name runs CarBodyStatic after one second. That gives the car a second
                // of physics before it is made kinematic and the race UI is shown.
                Invoke("CarBodyStatic", 1.0f);
                SoundManger.Instance.RaceModeSoundplay();
                break;

            case 5:

                break;
            case 6:
                // The 500-coin grant is guarded by a flag stored through Data. The flag is set
                // before the coins are added, so later open-world sessions skip the grant.
                if (!Data.Instance.GetMoneyReceivedOneTime())
                {
                    Data.Instance.SetMoneyReceivedOneTime(true);
                    Data.Instance.SetCoins(Data.Instance.GetCoins() + 500);
                }
                // Turns on the open-world environment and records it as CompleteScene before the
                // player is spawned into it.
                SceneActive();
                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                openWorldHandler.firstPoint.SetActive(true);
                openWorldHandler.AIControl.SetActive(true);
                playerObj = Instantiate(player[Data.Instance.GetSelectedCharacter()], openWorldHandler.playerPos.transform.position, Quaternion.Euler(0, openWorldHandler.player_y, 0));
                MainPlayer = playerObj.transform;
                arrowManager = MainPlayer.GetComponent<ArrowManager>();
                // The spawned character's ArrowManager must exist; its arrow starts pointing at
                // the first objective point.
                arrowManager.target = openWorldHandler.firstPoint.transform;
                camera.SetActive(true);
                for (int i = 0; i < openWorldHandler.vehicleFirst.Length; i++)
                    openWorldHandler.vehicleFirst[i].SetActive(true);
                SoundManger.Instance.GamePlay();

                break;

            case 7:
                GlobalConstant.isTagChanged = false;
                Canvas.SetActive(true);
                // Stunt mode takes both position and rotation from the level's playerPos object
                // instead of a stored yaw.
                playerObj = Instantiate(playerCar[Data.Instance.GetSelectedVehicle()],
                                        stuntModeHandler.playerPos[GlobalConstant.currentLevel].transform.position,
                                        stuntModeHandler.playerPos[GlobalConstant.currentLevel].transform.rotation);
                MainPlayer = playerObj.transform;
                carComponents = playerObj.GetComponent<CarComponents>();
                AIContoller.manager.vehicleCamera.target = MainPlayer;
                AIContoller.manager.vehicleCamera.distance = carComponents.cameraViewSetting.distance;
                AIContoller.manager.vehicleCamera.height = carComponents.cameraViewSetting.height;
                AIContoller.manager.vehicleCamera.Angle = carComponents.cameraViewSetting.Angle;

                camera.SetActive(true);
                stuntModeHandler.levelStunts[GlobalConstant.currentLevel].SetActive(true);
                stuntModeHandler.enviorment.SetActive(true);
                SoundManger.Instance.RaceModeSoundplay();
                break;

        }
    }
    
    /// <summary>
    /// Assigned by Start in every mode with a spawning case; ResetPlayerPos moves this object.
    /// </summary>
    private GameObject playerObj;
    private CarComponents carComponents;
    /// <summary>
    /// Open gate for ResetPlayerPos; it is closed after a lift and reopened by ResetTimer.
    /// </summary>
    private bool timecheck = true;
    /// <summary>
    /// When the gate is open, the player is raised 5 units and pushed 0.5 along world z, so (10, 1,
    /// 20) becomes (10, 6, 20.5). Every call schedules ResetTimer two seconds later, even when the
    /// gate was already closed.
    /// </summary>
    public void ResetPlayerPos()
    {
        if (timecheck)
        {
            timecheck = false;
            playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y + 5f, playerObj.transform.position.z + 0.5f);
        }
        Invoke("ResetTimer", 2);
    }
    void ResetTimer()
    {
        timecheck = true;
        // With no arguments, CancelInvoke drops every pending Invoke on this component. The first
        // ResetTimer to run therefore also drops the extra ResetTimer calls queued by repeated
        // presses.
        CancelInvoke();
    }
    public void CarBodyStatic()
    {
        // Freezes the racing car's physics and then shows the racing gameplay UI.
        MainPlayer.GetComponent<Rigidbody>().isKinematic = true;
        racingModeHandler.gamePlayUI.SetActive(true);
    }
    public void SceneActive()
    {
        openWorldHandler.enviorment.SetActive(true);
        CompleteScene = openWorldHandler.enviorment;
    }
    /// <summary>
    /// Polls the R key every frame as a manual way to lift a stuck player.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetPlayerPos();
        }
    }

    // Mode One Class

    [Serializable]
    public class ChaseModeHandler
    {
        public GameObject enviornment;
        public Transform envPos;
        /// <summary>
        /// Per-level arrays read with currentLevel as the index: spawn transform, spawn yaw and the
        /// finish object to enable.
        /// </summary>
        public Transform[] playerCarPos;
        public float[] player_y;
        public int[] numberOfPOliceCar;
        public GameObject[] finisedPoint;
    }

    // Mode Two Class

    [Serializable]
    public class MegaRampHandler
    {
        public GameObject enviorment;
        /// <summary>
        /// A pool of whole ramp layouts; one is chosen at random per session and instantiated at
        /// envPos.
        /// </summary>
        public GameObject[] Ramps;
        public Transform envPos;
        public Transform playerCarPos;
        public float player_y;
        public GameObject[] levelObject;
        public GameObject[] funnyVehicle;
        public GameObject[] monsterTruck;
    }

    // Mode tree Class

    [Serializable]
    public class ShootingModeHandler
    {
        public GameObject enviornment;
        public Transform envPos;
        public Transform[] playerPos;
        public float[] player_y;
        /// <summary>
        /// Per-level shooting settings, all indexed by currentLevel: targets to kill, bullets
        /// given, time allowed and the target group to enable.
        /// </summary>
        public int[] totalTagert;
        public int[] totalBullets;
        public float[] totaltime;
        public GameObject[] shootObject;
        public Transform[] shootObjectPos;

    }

    // Mode four Class

    [Serializable]
    public class RacingModeHandler
    {
        public GameObject enviornment;
        public Transform envPos;
        public Transform playerPos;
        public float player_y;

        /// <summary>
        /// Hidden until CarBodyStatic runs one second after the racing car spawns.
        /// </summary>
        public GameObject gamePlayUI;
        public InfoItem infoItem;
        public Transform firstCheckPoint;
        public GameObject postionManager;
    }

    // mode six class

    [Serializable]
    public class OpenWorldHandler
    {
        public GameObject enviorment;
        public Transform envPos;
        public Transform playerPos;
        public GameObject AIControl;
        public float player_y;
        public GameObject firstPoint;
        public GameObject[] vehicleFirst;
    }

    // Stunt mode Hander

    [Serializable]
    public class StuntModeHandler
    {
        public GameObject enviorment;
        public Transform envPos;
        public GameObject[] levelStunts;
        /// <summary>
        /// GameObjects here, not Transforms; their transform supplies both the spawn position and
        /// the rotation per level.
        /// </summary>
        public GameObject[] playerPos;
    }
}
