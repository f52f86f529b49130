/*
 * Tracks player health through the shared GlobalConstant.playerHealth. Update copies it into HP
 * each frame and runs the death handling once. Trigger contacts lower health on enemy hits, refill
 * it from health bags, add random coin rewards, and set the gun-shop flag.
 */
using System;
using HWRWeaponSystem;
using UnityEngine;

public class HealthController : MonoBehaviour
{
    Animator animator;
    ThirdPersonUserControl controler;
    public float HP = 100f;
    public GameObject bloodparticle;
    public Transform particlePos;
    bool isDead;
    bool ishited;
    /// <summary>
    /// Reward table; each money pickup picks one entry at random, adding 20, 30 or 40 coins.
    /// </summary>
    int[] coins = { 20, 30, 40 };
    SoundManger soundManager;

    private void Start()
    {
        animator = GetComponent<Animator>();
        controler = GetComponent<ThirdPersonUserControl>();
        GlobalConstant.playerHealth = HP;
        soundManager = FindObjectOfType<SoundManger>();
        // Overwrites the value copied from HP a moment earlier, so the global health always starts
        // at 100.
        GlobalConstant.playerHealth = 100;
        GlobalConstant.isFastRunnig = false;
    }
    void PlayerDead()
    {

        AchievementUpdater.Instance.Add("DIE 10 TIME", 1);

        animator.SetBool("isDead", true);
        controler.enabled = false;
    }
    void Update()
    {
        HP = GlobalConstant.playerHealth;
        // isDead makes this run once; later frames at or below zero skip the achievement and the
        // disabling.
        if (HP <= 0 && !isDead)
        {
            GlobalConstant.isGameOver = true;
            PlayerDead();
            isDead = true;
            GetComponent<HeadLookController>().enabled = false;
            GetComponent<ThirdPersonUserControl>().enabled = false;

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "EnemyfightingOrgan" && GlobalConstant.isEnemyFight)
        {
            soundManager.PlayerHitedSound();
            print("istriggerCall");
            // Each entry into an enemy attack collider removes one point, so 100 hits empty a full
            // bar.
            GlobalConstant.playerHealth--;

            if (WeaponSystem.Pool != null)
            {
                WeaponSystem.Pool.Instantiate(bloodparticle, particlePos.transform.position, particlePos.transform.rotation,1f);
            }

        }
        // A health bag is consumed only when health is below 100, so one touched at full health
        // stays in the scene.
        if (other.gameObject.tag == "healthBag" && GlobalConstant.playerHealth < 100)
        {
            GlobalConstant.playerHealth = 100;
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "money")
        {
            int money = Data.Instance.GetCoins();
            money += coins[UnityEngine.Random.Range(0, coins.Length)];
            Data.Instance.SetCoins(money);
            GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "GunShopingPoint")
        {
            GlobalConstant.isOnGunShopingPoint = true;
        }
    }
    /// <summary>
    /// Fires on leaving any trigger, clearing the shop flag even when the collider left is not the
    /// shop.
    /// </summary>
    private void OnTriggerExit()
    {
        GlobalConstant.isOnGunShopingPoint = false;
    }
    void RecoverPlayer()
    {
        animator.enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<ThirdPersonCharacter>().enabled = true;
        GetComponent<ThirdPersonUserControl>().enabled = true;
    }
}
