/*
 * Checks the player's trigger reactions to enemy hits, health bags, money pickups and the gun shop
 * point, each reached through Touch with a tagged object. A fresh Player() instance is placed into
 * a loaded scene for each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameScene;

public class HealthTests
{
    [Fact]
    public void EnemyHitsCostAPointAndAtZeroThePlayerDiesOnce()
    {
        GameScene s = Load();
        GameObject p = Object.Instantiate(Player());
        s.Show();

        GameObject fist = Tagged("EnemyfightingOrgan");
        Touch(p, fist);
        Assert.Equal(100f, GlobalConstant.playerHealth);
        // Hits count only while isEnemyFight is set; the touch before it left health at 100.
        GlobalConstant.isEnemyFight = true;
        Touch(p, fist);
        Assert.Equal(99f, GlobalConstant.playerHealth);
        Assert.Same(s.sound.playerHitedClip, s.sound.effectsSource.clip);

        // One more hit brings health to 0. Two frames later the game is over, control is disabled
        // and "DIE 10 TIME" reads 1.
        GlobalConstant.playerHealth = 1;
        Touch(p, fist);
        Engine.Frame();
        Engine.Frame();
        Assert.True(GlobalConstant.isGameOver && p.GetComponent<Animator>().GetBool("isDead"));
        Assert.False(p.GetComponent<ThirdPersonUserControl>().enabled || p.GetComponent<HeadLookController>().enabled);
        Assert.Equal(1f, Progress("DIE 10 TIME"));
    }

    [Fact]
    public void PickupsRefillHealthPayCoinsAndTheGunShopFlagLastsTheStay()
    {
        GameScene s = Load();
        GameObject p = Object.Instantiate(Player());
        s.Show();

        GameObject bag = Touch(p, Tagged("healthBag"));
        Assert.True(bag != null);
        GlobalConstant.playerHealth = 40;
        // At full health the bag stayed. At 40 it refills health to 100, and the bag then compares
        // equal to null, as destroyed Unity objects do.
        Touch(p, bag);
        Assert.True(GlobalConstant.playerHealth == 100 && bag == null);

        var gains = new HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            int coins = Data.Instance.GetCoins();
            Assert.True(Touch(p, Tagged("money")) == null);
            gains.Add(Data.Instance.GetCoins() - coins);
            Assert.Equal(Data.Instance.GetCoins() + "", s.ui.panels.money.text);
        }
        // Every pickup paid 20, 30 or 40, and each of those amounts turned up at least once in the
        // 60 pickups.
        Assert.True(gains.SetEquals(new[] { 20, 30, 40 }));

        GameObject shop = Touch(p, Tagged("GunShopingPoint"), "OnTriggerStay");
        Assert.True(GlobalConstant.isOnGunShopingPoint);
        Touch(p, shop, "OnTriggerExit");
        Assert.False(GlobalConstant.isOnGunShopingPoint);
    }
}
