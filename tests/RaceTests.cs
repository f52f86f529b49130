/*
 * Drives the race rules through a loaded scene: Racer builds a car carrying the fields the race
 * code reads, Cross spawns a fresh checkpoint node and touches the car to it, and each test then
 * asserts the global flags, counters and components that follow. Each test calls Load, then Racer,
 * then Show before any crossing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class RaceTests
{
    /// <summary>
    /// The player flag picks the object name, and LastCamera comes from Off; the finish test
    /// expects it inactive until a run succeeds.
    /// </summary>
    static InfoItem Racer(GameScene s, bool player)
    {
        GameObject car = s.Root(player ? "PlayerCar" : "AICar");
        InfoItem info = car.AddComponent<InfoItem>();
        info.isPlayer = player;
        info.vehicleRigidbody = car.AddComponent<Rigidbody>();
        info.aIVehicle = car.AddComponent<AIVehicle>();
        info.aIVehicle.LastCamera = Off("LastCamera");
        info.ShowInfoText = Child("Label", car).AddComponent<Text>();
        return info;
    }

    /// <summary>
    /// Each call builds a new node, so no checkpoint object is reused; next stays null unless
    /// given.
    /// </summary>
    static void Cross(InfoItem car, int checkPoint, Transform next = null)
    {
        GameObject node = Tagged("Node");
        NodeCounter counter = node.AddComponent<NodeCounter>();
        counter.CheckPointNum = checkPoint;
        counter.node = node.AddComponent<WaypointNode>();
        counter.node.nextNode = next;
        Touch(car.gameObject, node);
    }

    [Fact]
    public void CheckpointsInOrderAdvanceAndOthersFlagTheWrongWay()
    {
        GameScene s = Load(4);
        InfoItem car = Racer(s, true);
        s.Show();

        Transform next = At("Node2", 0, 0, 10);
        Cross(car, 1, next);
        Assert.Same(next, car.target);
        // Expected trace from counter 1: 2 and 7 advance, 3 falls behind 7 and 18 jumps eleven
        // ahead, so both set the wrong-way flag and leave 7, while 17, ten ahead, advances and
        // clears the flag.
        foreach ((int node, bool wrong, int counter) in new[] { (2, false, 2), (7, false, 7), (3, true, 7), (18, true, 7), (17, false, 17) })
        {
            Cross(car, node);
            Assert.Equal((wrong, counter), (GlobalConstant.isWorngWay, car.crossCheckPointCounter));
        }
        // Later nodes had no next node, and the target set at checkpoint 1 is expected to remain.
        Assert.Same(next, car.target);
    }

    [Fact]
    public void PlayersFinishPastCheckpoint100TheRightWayIsASuccess()
    {
        GameScene s = Load(4);
        InfoItem car = Racer(s, true);
        s.Show();

        // Ten steps of ten bring the counter to 100.
        for (int n = 10; n <= 100; n += 10)
            Cross(car, n);
        // At exactly 100 the finish is not yet expected to count.
        Touch(car.gameObject, Tagged("finishPoint"));
        Cross(car, 101);
        // 99 after 101 is backwards, so the finish touch that follows is refused although the
        // counter passed 100.
        Cross(car, 99);
        Touch(car.gameObject, Tagged("finishPoint"));
        Assert.False(GlobalConstant.isGameSuccess || car.aIVehicle.LastCamera.activeSelf);
        Assert.True(s.vehicleCamera.gameObject.activeSelf && car.aIVehicle.enabled);

        // 102 moves forward again, so this finish succeeds: the last camera shows, the vehicle
        // camera and AI driver go off, and drag becomes 1.
        Cross(car, 102);
        Touch(car.gameObject, Tagged("finishPoint"));
        Assert.True(GlobalConstant.isGameSuccess && car.aIVehicle.LastCamera.activeSelf);
        Assert.False(s.vehicleCamera.gameObject.activeSelf || car.aIVehicle.enabled);
        Assert.Equal(1f, car.vehicleRigidbody.drag);
    }

    [Fact]
    public void AiCarsShowTheirPlaceAndBrakeAtTheFinish()
    {
        GameScene s = Load(4);
        InfoItem ai = Racer(s, false);
        s.Show();

        // A frame runs before each check so the update can write the ordinal label for the place.
        foreach ((int place, string label) in new[] { (1, "1st"), (2, "2nd"), (3, "3rd"), (4, "4th") })
        {
            ai.postionItem = place;
            Engine.Frame();
            Assert.Equal(label, ai.ShowInfoText.text);
        }
        // An AI car at the finish hides its label, stops its driver and gets drag 3 without
        // setting the success flag.
        Touch(ai.gameObject, Tagged("finishPoint"));
        Assert.False(ai.ShowInfoText.enabled || ai.aIVehicle.enabled || GlobalConstant.isGameSuccess);
        Assert.Equal(3f, ai.vehicleRigidbody.drag);
    }
}
