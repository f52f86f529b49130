/*
 * Exercises the guide dialogue controller and the guide points on built GameScene objects,
 * checking what each touch or button shows, hides, pays and moves. Guide and Point assemble a
 * controller and a point by hand. Each test then sets the flags that choose a point's behaviour
 * and touches it with the player or a car. Timed steps are checked by running the engine to just
 * before and just after the expected moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class GuideTests
{
    /// <summary>
    /// The panel and Continue start inactive while Skip and mainControl start active, so each
    /// switch the controller makes can be seen.
    /// </summary>
    static GuidController Guide(GameScene s)
    {
        GameObject root = s.Root("Guide");
        GuidController g = root.AddComponent<GuidController>();
        g.guidPannel = Child("Panel", root, false);
        g.sentence = Child("Sentence", g.guidPannel).AddComponent<Text>();
        g.btnContinue = Child("Continue", g.guidPannel, false);
        g.btnSkip = Child("Skip", g.guidPannel);
        g.mainControl = Child("MainControl", root);
        return g;
    }

    /// <summary>
    /// isDialoguePoint starts false so each test opts in. The parked car Rigidbody and CreateAI
    /// exist so the door and gym tests can see them frozen or disabled, and the two next points
    /// start inactive so their activation can be seen.
    /// </summary>
    static GuideText Point(GameScene s, string name)
    {
        GameObject go = s.Root(name);
        go.AddComponent<SphereCollider>();
        GuideText t = go.AddComponent<GuideText>();
        t.isDialoguePoint = false;
        t.gameController = s.game;
        t.fadeInOut = s.fade;
        t.particle = Child("Particle", go);
        t.mapIcon = go.AddComponent<bl_MiniMapItem>();
        t.mapIcon.icon = Child("Icon", go);
        t.nextPoint = new[] { Off(name + "Next"), Off(name + "Next2") };
        t.cars = new[] { new GameObject("ParkedCar").AddComponent<Rigidbody>() };
        t.creatAI = new GameObject("CreateAI").AddComponent<CreateAI>();
        return t;
    }

    [Fact]
    public void GuideTypesEachSentenceAndReleasesThePlayerAfterTheLast()
    {
        GameScene s = Load();
        GuidController g = Guide(s);
        Rigidbody body = s.Root("Player", "Player").AddComponent<Rigidbody>();
        s.Show();
        body.isKinematic = GlobalConstant.isguide = true;
        g.sentenceList = new[] { "Hello", "Go on" };

        // One frame in, only "He" is shown, so the sentence is expected to be typed over time
        // rather than set at once.
        g.ShowText();
        Engine.Frame();
        Assert.True(g.guidPannel.activeSelf && !g.mainControl.activeSelf && !g.btnContinue.activeSelf);
        Assert.Equal("He", g.sentence.text);
        g.skipBtn();
        Engine.Frame();
        Assert.Equal("Hello", g.sentence.text);
        Assert.True(g.btnContinue.activeSelf && !g.btnSkip.activeSelf);

        // Continue advances turn and restarts typing at the first letter; 0.2 s later all of "Go
        // on" is shown and Continue is back.
        g.ContinueButton();
        Assert.Equal((1, "G"), (g.turn, g.sentence.text));
        Engine.Run(0.2f);
        Assert.Equal("Go on", g.sentence.text);
        Assert.True(g.btnContinue.activeSelf);

        // Past the last sentence, Continue closes the guide, restores main control, unfreezes the
        // player, clears isguide and resets turn to 0.
        g.ContinueButton();
        Assert.True(!g.guidPannel.activeSelf && g.mainControl.activeSelf);
        Assert.False(body.isKinematic || GlobalConstant.isguide);
        Assert.Equal(0, g.turn);
    }

    [Fact]
    public void DialoguePointPaysFreezesGuidesAndCountsItsIdOnce()
    {
        GameScene s = Load(6);
        s.Game();
        GuidController g = Guide(s);
        GuideText[] points = { Point(s, "Bank"), Point(s, "BankAgain") };
        foreach (GuideText t in points)
        {
            // A shared Id lets the second touch show whether the id is counted only once.
            t.isDialoguePoint = t.isMoneyRecieve = true;
            t.Id = 7;
            t.guidController = g;
            t.sentenceList = new[] { "Welcome" };
        }
        points[1].nextPoint = new GameObject[0];
        s.Show();
        GameObject p = s.game.MainPlayer.gameObject;
        // Set above zero so the touch can be seen resetting it.
        p.GetComponent<Animator>().SetFloat("Forward", 1);

        Touch(points[0].gameObject, p);
        // Touching a money dialogue point pays, updates the coin text, and leaves both achievement
        // progress values at 1.
        Assert.Equal((700, "700", 1f, 1f), (Data.Instance.GetCoins(), s.ui.panels.money.text, Progress("FIND ALL POINT"), Progress("COMPLETE LEVEL 5")));
        Assert.True(p.GetComponent<Rigidbody>().isKinematic && GlobalConstant.isguide && g.guidPannel.activeSelf && points[0].nextPoint[1].activeSelf);
        Assert.Equal(0f, p.GetComponent<Animator>().GetFloat("Forward"));
        Assert.Same(g.sentenceList, points[0].sentenceList);
        // The arrow targets the first next point while the point hides its own collider, particle
        // and map icon, so it can't fire again.
        Assert.Same(points[0].nextPoint[0].transform, s.game.arrowManager.target);
        Assert.False(points[0].GetComponent<SphereCollider>().enabled || points[0].particle.activeSelf || points[0].mapIcon.icon.activeSelf);

        // With the same Id 7, coins go from 700 to 900, so the second point still pays 200, but
        // neither progress value moves past 1.
        Touch(points[1].gameObject, p);
        Assert.Equal((900, 1f, 1f), (Data.Instance.GetCoins(), Progress("FIND ALL POINT"), Progress("COMPLETE LEVEL 5")));
    }

    [Fact]
    public void HouseDoorFadesThenShowsTheInsideAndMovesThePlayer()
    {
        GameScene s = Load(6);
        s.Game();
        GuideText door = Point(s, "Door");
        door.isDoorPoint = door.isEnterDoor = true;
        door.houseInetrior = Off("House");
        door.playerPosition = new[] { At("Hall", 9, 0, 9) };
        s.Show();
        Transform p = s.game.MainPlayer;

        // The touch freezes the parked car and starts the fade at once; the inside appears between
        // 2.9 s and 3.1 s.
        Touch(door.gameObject, p.gameObject);
        Assert.True(door.cars[0].isKinematic && s.fade.panel.activeSelf);
        Engine.Run(2.9f);
        Assert.False(door.houseInetrior.activeSelf);
        Engine.Run(0.2f);
        // Once the inside shows, the next point is on, the fade is off, the door has hidden itself
        // and the player stands at the Hall position.
        Assert.True(door.houseInetrior.activeSelf && door.nextPoint[0].activeSelf && s.game.CompleteScene == null);
        Assert.False(s.fade.panel.activeSelf || door.gameObject.activeSelf);
        Assert.Equal(new Vector3(9, 0, 9), p.position);
    }

    [Fact]
    public void GymDoorHidesTheGunsShowsTheGymAndTheMachineTakesThePlayer()
    {
        GameScene s = Load(6);
        s.Game();
        GuideText gym = Point(s, "GymDoor");
        gym.isGymDoor = true;
        gym.GymInterior = Off("Gym");
        gym.exercisePoint = new[] { At("GymHall", 5, 0, 5) };
        GuideText bench = Point(s, "Bench");
        bench.isExercisePoint = bench.isBicep = true;
        bench.exercisePoint = new[] { At("Machine", 6, 1, 4, 180) };
        s.Show();
        Transform p = s.game.MainPlayer;
        GlobalConstant.isShootControlOn = true;

        // Entering the gym counts "GO TO FITNESS", turns shooting off, hides the second gun, and
        // shows and targets the next point before the fade ends.
        Touch(gym.gameObject, p.gameObject);
        Assert.Equal(1f, Progress("GO TO FITNESS"));
        Assert.False(GlobalConstant.isShootControlOn || p.GetComponent<ThirdPersonUserControl>().guns[1].activeSelf);
        Assert.True(gym.nextPoint[0].activeSelf && s.fade.panel.activeSelf);
        Assert.Same(gym.nextPoint[0].transform, s.game.arrowManager.target);
        // By 3.02 s the gym is shown, the car frozen, CompleteScene hidden, AI creation disabled
        // and the player placed at GymHall.
        Engine.Run(3.02f);
        Assert.True(gym.GymInterior.activeSelf && gym.cars[0].isKinematic);
        Assert.False(s.game.CompleteScene.activeSelf || gym.gameObject.activeSelf || gym.creatAI.enabled);
        Assert.Equal(new Vector3(5, 0, 5), p.position);

        // The bench seats the player at Machine with a 180 degree yaw and sets the bicep flags;
        // Unity's Quaternion == compares with a small tolerance.
        Touch(bench.gameObject, p.gameObject);
        Engine.Run(3.02f);
        Assert.Equal(new Vector3(6, 1, 4), p.position);
        Assert.True(Quaternion.Euler(0, 180, 0) == p.rotation && p.GetComponent<Animator>().GetBool("exbicep") && GlobalConstant.isBicepEquipment);
    }

    [Fact]
    public void CarTakesThePassengerToItsSecondDoorAndLetsThemGoAtTheDrop()
    {
        GameScene s = Load(6);
        s.Game();
        AIPassenger man = s.Root("Passenger").AddComponent<AIPassenger>();
        man.enabled = false;
        GuideText pick = Point(s, "Pickup");
        pick.isPassengerPoint = pick.isDialoguePoint = true;
        pick.aiPassenger = man;
        GuideText drop = Point(s, "Drop");
        drop.isPassengerDrop = drop.isArrowHide = true;
        GameObject taxi = s.Root("Taxi", "P_Vehicle");
        CarComponents parts = taxi.AddComponent<CarComponents>();
        parts.door2nd = Child("Door2", taxi).transform;
        parts.sitPoint2 = Child("Seat2", taxi).transform;
        parts.handleTrigger2 = Child("Handle2", taxi);
        Rigidbody body = taxi.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 9);
        s.Show();

        Touch(pick.gameObject, s.game.MainPlayer.gameObject);
        Assert.True(pick.mapIcon.icon.activeSelf && pick.GetComponent<SphereCollider>().enabled);
        // The player on foot left the pick-up alone. A car touch hands the passenger the car's
        // second door, seat and handle, stops and freezes the car, and moves the arrow on.
        Touch(pick.gameObject, taxi);
        Assert.True(GlobalConstant.passengerInCar && GlobalConstant.isTagChanged && man.enabled && body.isKinematic && pick.nextPoint[0].activeSelf);
        Assert.Equal((parts.door2nd, parts.sitPoint2, parts.handleTrigger2), (man.doorPoint, man.sitPoint, man.triggerHandle));
        Assert.Equal((Vector3.zero, false, false), (body.velocity, pick.mapIcon.icon.activeSelf, pick.GetComponent<SphereCollider>().enabled));
        Assert.Same(pick.nextPoint[0].transform, s.game.arrowManager.target);

        // Disabled again so the drop can be seen re-enabling the passenger; the drop also clears
        // both passenger flags and, with isArrowHide, hides the arrow.
        man.enabled = false;
        Touch(drop.gameObject, taxi);
        Assert.True(man.enabled && !GlobalConstant.passengerInCar && !GlobalConstant.isTagChanged && !s.game.arrowManager.arrow.activeSelf);
    }
}
