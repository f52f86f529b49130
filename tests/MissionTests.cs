/*
 * Tests mission objects on a loaded GameScene: the success point, the watermelon mission with its
 * man and failure panel, a delayed particle object, and a head that turns to its target. Timed
 * steps are checked just before and just after each expected moment.
 */
using UnityEngine;
using Xunit;
using static GameScene;

public class MissionTests
{
    [Fact]
    public void SuccessPointTakesOnlyTheVehicleCollider()
    {
        GameScene s = Load();
        GameSuccessPoint point = s.Root("SuccessPoint").AddComponent<GameSuccessPoint>();
        point.MainCamera = new GameObject("MainCamera");
        point.PointCamera = Off("PointCamera");
        point.successPartcile = Off("Confetti");
        s.Show();

        // A Player-tagged touch changes nothing; only the vehicle_collider tag counts as success,
        // swaps the cameras and shows the confetti.
        Touch(point.gameObject, Tagged("Player"));
        Assert.False(GlobalConstant.isGameSuccess || point.PointCamera.activeSelf || !point.MainCamera.activeSelf);
        Touch(point.gameObject, Tagged("vehicle_collider"));
        Assert.True(GlobalConstant.isGameSuccess && point.PointCamera.activeSelf && point.successPartcile.activeSelf && !point.MainCamera.activeSelf);
    }

    [Fact]
    public void MelonsShowLateTheManClapsOnSuccessAndFailFollowsHisDeath()
    {
        GameScene s = Load();
        GameObject root = s.Root("Mission");
        activateOBjects m = root.AddComponent<activateOBjects>();
        m.effect = new[] { Child("Smoke", root, false) };
        m.WatermelonObjects = new[] { Child("Melon", root, false) };
        m.man = new GameObject("Man").AddComponent<Animator>();
        m.Missionfail = Off("MissionFail");
        s.Show();

        // The smoke appears between 2.96 s and 3.02 s, the melons by 3.52 s, and the man claps one
        // frame after success is set.
        Engine.Run(2.96f);
        Assert.False(m.effect[0].activeSelf);
        Engine.Run(0.06f);
        Assert.True(m.effect[0].activeSelf && !m.WatermelonObjects[0].activeSelf);
        Engine.Run(0.5f);
        Assert.True(m.WatermelonObjects[0].activeSelf && !m.man.GetBool("clap"));
        GlobalConstant.isGameSuccess = true;
        Engine.Frame();
        Assert.True(m.man.GetBool("clap"));

        // With isAlive false, after 3.96 s more the melon has a Rigidbody and no parent but the
        // fail panel is still hidden. The panel shows by 4.02 s and, once hidden again, stays
        // hidden.
        m.isAlive = false;
        Engine.Run(3.96f);
        Assert.True(m.WatermelonObjects[0].GetComponent<Rigidbody>() != null && m.WatermelonObjects[0].transform.parent == null && !m.Missionfail.activeSelf);
        Engine.Run(0.06f);
        Assert.True(m.Missionfail.activeSelf);
        m.Missionfail.SetActive(false);
        Engine.Run(0.1f);
        Assert.False(m.Missionfail.activeSelf);
    }

    [Fact]
    public void ParticleShowsItsObjectLateAndTheHeadTurnsToItsTarget()
    {
        GameScene s = Load();
        ActiveOtherParticle fx = s.Root("Fx").AddComponent<ActiveOtherParticle>();
        fx.Obj = Off("Sparks");
        LookAtHead head = s.Root("Head").AddComponent<LookAtHead>();
        head.target = At("Target", 5, 0, 0);
        s.Show();

        // Right after Show the head is expected at yaw 90, toward the target at (5, 0, 0).
        Assert.True(Quaternion.Euler(0, 90, 0) == head.transform.rotation);
        // The object appears between 0.28 s and 0.32 s.
        Engine.Run(0.28f);
        Assert.False(fx.Obj.activeSelf);
        Engine.Run(0.04f);
        Assert.True(fx.Obj.activeSelf);
    }
}
