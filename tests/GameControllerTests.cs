/*
 * Builds the in-game scene through GameScene for one mode and level, shows it, and checks what
 * GameController set up: which player or car was cloned, where it stands and faces, what the
 * vehicle camera, UI and music received, and what happens as time passes. Each test starts with
 * GameScene.Load, which resets the shared state and sets the mode and level; Game() then adds the
 * controller, and Show switches the scene on and runs one frame.
 */
using UnityEngine;
using Xunit;

public class GameControllerTests
{
    /// <summary>
    /// Level 1's start point in GameScene.Game; handlers with a single start point use it at every
    /// level, so the race and open-world tests load level 0 and still spawn here.
    /// </summary>
    static readonly Vector3 Spawn = new Vector3(1, 2, 3);

    /// <summary>
    /// Checks a spawned car: a clone named after the car prefab, standing at Spawn and facing 90
    /// degrees, followed by the vehicle camera with distance, height and angle copied from its
    /// CarComponents, and with the game camera and canvas switched on. The rotation uses
    /// Quaternion's near-equality, so small float differences from Euler still pass.
    /// </summary>
    static void Drives(GameScene s, string car)
    {
        Transform p = s.game.MainPlayer;
        CarComponents.CameraViewSetting v = p.GetComponent<CarComponents>().cameraViewSetting;
        Assert.Equal((car + "(Clone)", Spawn), (p.name, p.position));
        Assert.True(Quaternion.Euler(0, 90, 0) == p.rotation);
        Assert.Same(p, s.vehicleCamera.target);
        Assert.Equal((v.distance, v.height, v.Angle), (s.vehicleCamera.distance, s.vehicleCamera.height, s.vehicleCamera.Angle));
        Assert.True(s.game.camera.activeSelf && s.game.Canvas.activeSelf);
    }

    [Fact]
    public void ShootingModeSpawnsPlayerZeroWithTheLevelsTargets()
    {
        // Mode 3 at level 1 clones player index 0 although SelectedCharacter is 1, and takes level
        // 1's entries: 40 bullets, 60 seconds and 8 targets, shown in the target text.
        GameScene s = GameScene.Load(3, 1);
        GameController gc = s.Game();
        s.Show();

        Transform p = GameObject.Find("Player(Clone)").transform;
        Assert.Equal(Spawn, p.position);
        Assert.True(Quaternion.Euler(0, 90, 0) == p.rotation);
        Assert.True(gc.shootingModeHandler.shootObject[1].activeSelf && gc.shootingModeHandler.enviornment.activeSelf);
        Assert.Equal((40, 40, 60f, 8, "8"), (GlobalConstant.totalBulletSM, GlobalConstant.ammoCount, GlobalConstant.totalTime, GlobalConstant.targetKill, s.ui.targetKill.text));
        Assert.Same(s.sound.gamePlayClip, s.sound.musicSource.clip);
    }

    [Fact]
    public void RaceModeAimsTheChosenCarAtTheFirstCheckpointThenFreezesIt()
    {
        GameScene s = GameScene.Load(4);
        GameController gc = s.Game();
        s.Show();

        Drives(s, "Racer");
        Assert.Same(gc.racingModeHandler.firstCheckPoint, gc.MainPlayer.GetComponent<InfoItem>().target);
        Rigidbody body = gc.MainPlayer.GetComponent<Rigidbody>();
        // The car runs free for about one second: at 0.97 s it is not frozen and the race UI is
        // hidden; 0.04 s later, at 1.01 s, it is kinematic and the UI is shown.
        Engine.Run(0.97f);
        Assert.False(body.isKinematic || gc.racingModeHandler.gamePlayUI.activeSelf);
        Engine.Run(0.04f);
        Assert.True(body.isKinematic && gc.racingModeHandler.gamePlayUI.activeSelf);
    }

    [Fact]
    public void OpenWorldAddsTheOneTimeCoinsOnceAndAimsAtTheFirstPoint()
    {
        GameScene s = GameScene.Load(6);
        GameController gc = s.Game();
        // Coins are set after Game() and before Show, and the open-world bonus adds 500, so 100
        // becomes 600.
        Data.Instance.SetCoins(100);
        s.Show();

        Assert.Equal(600, Data.Instance.GetCoins());
        Assert.Equal("Hero(Clone)", gc.MainPlayer.name);
        Assert.Same(gc.openWorldHandler.firstPoint.transform, gc.arrowManager.target);
        Assert.True(gc.openWorldHandler.firstPoint.activeSelf && gc.CompleteScene == gc.openWorldHandler.enviorment && gc.CompleteScene.activeSelf);

        // The scene is loaded again without GameScene.Load, so nothing is reset, and the bonus is
        // not paid a second time: coins stay at 600.
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
        s = new GameScene();
        s.Game();
        s.Show();
        Assert.Equal(600, Data.Instance.GetCoins());
    }

    [Fact]
    public void VehicleModesHandTheirCarToTheVehicleCamera()
    {
        // Mode 2 picks by vehicleType: 1 gives the monster truck, 2 the funny vehicle and 3 the
        // chosen car; modes 1 and 7 give the chosen car, Racer, because SelectedVehicle is 1.
        foreach ((int mode, int type, string car) in new[] { (1, 0, "Racer"), (2, 1, "Truck"), (2, 2, "Funny"), (2, 3, "Racer"), (7, 0, "Racer") })
        {
            GameScene s = GameScene.Load(mode, 1);
            GlobalConstant.vehicleType = type;
            s.Game();
            s.Show();

            Drives(s, car);
            Assert.Same(s.sound.raceModeClip, s.sound.musicSource.clip);
        }
    }

    [Fact]
    public void ResetKeyLiftsThePlayerOncePerTwoSeconds()
    {
        GameScene s = GameScene.Load(7, 1);
        s.Game();
        s.Show();
        Transform p = s.game.MainPlayer;

        // An accepted R press moves the player 5 up and 0.5 along z, from (1, 2, 3) to (1, 7,
        // 3.5); a press 1.9 s later changes nothing, and one at 2.0 s moves it again to (1, 12,
        // 4).
        Engine.Press(KeyCode.R);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 7, 3.5f), p.position);
        Engine.Run(1.9f);
        Engine.Press(KeyCode.R);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 7, 3.5f), p.position);
        Engine.Run(0.1f);
        Engine.Press(KeyCode.R);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 12, 4), p.position);
    }
}
