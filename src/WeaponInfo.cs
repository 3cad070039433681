/*
 * Holds the runtime stats and state of one weapon. The Transform constructor reads the shop
 * attributes from the prefab's WeaponBasic, finds the perk and player preferences on the
 * GameSettings object, and copies stats through LoadAttributes. LoadAttributes scales accuracy,
 * fire rate and reload speed by perk multipliers. Two waiting timers track black market delivery
 * and sale activation, and IsSaleActivated combines the sale flags with the player's rank.
 * Attachment, camo and power indices and the ammo counters are plain fields set elsewhere.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WeaponInfo
{
    /// <summary>
    /// Leaves att, the preferences, the timers and railIndex null. LoadAttributes, the timer
    /// members and the rank-based sale check therefore need an object built from a prefab.
    /// </summary>
    public WeaponInfo() {

    }

    public WeaponInfo(Transform weaponPrefab)
    {
        railIndex = new List<int>();
        att = weaponPrefab.GetComponent<WeaponBasic>().shopPrefab.GetComponent<WeaponShopAttributes>();
        GameObject gameSettingsObject = GameObject.FindWithTag("GameSettings");
        perkPreferences = gameSettingsObject.GetComponent<PerkPreferences>();
        playerPreferences = gameSettingsObject.GetComponent<PlayerPreferences>();
        // att and perkPreferences must be set first, since LoadAttributes reads both.
        LoadAttributes();
        // LoadAttributes does not touch the expiry flags or timers. They are set only here, so
        // reloading stats keeps their state.
        HasBlackMarketExpired = HasBlackMarketSaleExpired = false;
        blackMarketTimer = new WaitingTimer();
        blackMarketSaleTimer = new WaitingTimer();
    }

    public bool HasBlackMarketExpired { get; set; }
    public bool HasBlackMarketSaleExpired { get; set; }

    public void LoadAttributes()
    {
        // Inaccuracy is 100 minus the perk-scaled accuracy, floored at 0. A handAccuracy of 80
        // with multiplier 1.1 gives 12, while multiplier 1.5 gives -20, which is clamped to 0.
        handInaccuracy = 100.0f - att.handAccuracy * ((AccuracyPerk)perkPreferences.GetPerk(PerkType.Accuracy)).AccuracyMultiplier;

        if (handInaccuracy < 0.0f)
        {
            handInaccuracy = 0.0f;
        }

        aimInaccuracy = 100.0f - att.aimAccuracy * ((AccuracyPerk)perkPreferences.GetPerk(PerkType.Accuracy)).AccuracyMultiplier;

        if (aimInaccuracy < 0.0f)
        {
            aimInaccuracy = 0.0f;
        }

        // Recoil, handling, damage and push are copied without perk scaling.
        recoil = att.recoil;
        handling = att.handling;
        damage = att.damage;
        push = att.push;
        fireRate = att.firerate * ((FireRatePerk)perkPreferences.GetPerk(PerkType.FireRate)).FireRateMultiplier;

        // The magazine values and the suppressor flag are reset on every load rather than read
        // from the attributes.
        magazineSize = 0;
        magazineCount = 0;
        reloadSpeed = att.reloadSpeed * ((ReloadingPerk)perkPreferences.GetPerk(PerkType.Reloading)).ReloadingSpeedMultiplier;
        suppresor = false;

        aimFov = att.aimFov;
        weaponName = att.weaponName;
        weaponID = att.weaponID;
        bundleName = att.bundleName;
        weaponType = att.weaponType;
        weaponSlotType = att.weaponSlot;
        weaponCategory = att.weaponCategory;
        crosshair = att.crosshair;

        deliveryTime = att.deliveryTime;

        blackMarketCountdown = att.blackMarketCountdown;
        blackMarketSaleActivationCountdown = att.blackMarketSaleActivationCountdown;
        requiredRank = att.requiredRank;
        isBlackMarketWeapon = att.isBlackMarketWeapon;
        earlyAccessRank = att.earlyAccessRank;

        isSale = att.isSale;
        saleRequiredRank = att.saleRequiredRank;
        saleLimitedRank = att.saleLimitedRank;
        salePercent = att.salePercent;
    }

    public void Log()
    {
    }



    public bool HasBlackMarketTimerExpired
    {
        get
        {
            // Reports the timer's own state. It is independent of the HasBlackMarketExpired flag,
            // which nothing here sets from the timer.
            return blackMarketTimer.HasTimerExpired;
        }
    }

    public DateTime BlackMarketTimerEnd
    {
        get
        {
            return blackMarketTimer.TimerEnd;
        }
    }

    public void StartBlackMarketTimer(float waitingTime)
    {
        blackMarketTimer.StartTimer(waitingTime);

        // The log labels waitingTime in minutes; the value is passed to StartTimer unchanged.
        Functions.MK(weaponName + " black market timer has started. Waiting time is " + waitingTime + " min");
    }

    public bool IsBlackMarketTimerRunning
    {
        get
        {
            return blackMarketTimer.IsRunnig;
        }
    }


    public bool HasBlackMarketSaleTimerExpired
    {
        get
        {
            return blackMarketSaleTimer.HasTimerExpired;
        }
    }

    public DateTime BlackMarketSaleTimerEnd
    {
        get
        {
            return blackMarketSaleTimer.TimerEnd;
        }
    }

    public void StartBlackMarketSaleTimer(float waitingTime)
    {
        blackMarketSaleTimer.StartTimer(waitingTime);

        Functions.MK(weaponName + " black market sale timer has started. Waiting time is " + waitingTime + " min");
    }

    public bool IsBlackMarketSaleTimerRunning
    {
        get
        {
            return blackMarketSaleTimer.IsRunnig;
        }
    }


    public bool IsSaleActivated
    {
        get
        {
            if (isSale)
            {
                // Black Market weapon
                if (isBlackMarketWeapon)
                {
                    // Black market weapons depend only on this flag, which is set from outside;
                    // rank plays no part.
                    if (HasBlackMarketSaleExpired)
                    {
                        return true;
                    }
                }
                else
                {
                    // Rank must be at least saleRequiredRank, and a saleLimitedRank of 0 means no
                    // upper bound. With required 5 and limit 10, rank 7 is on sale and rank 12 is
                    // not; with limit 0, rank 12 is on sale.
                    if ((playerPreferences.CurrentRank >= saleRequiredRank && saleLimitedRank == 0)
                        || (playerPreferences.CurrentRank >= saleRequiredRank && playerPreferences.CurrentRank <= saleLimitedRank && saleLimitedRank > 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public WeaponShopAttributes Att
    {
        get
        {
            return att;
        }
    }

    public string weaponName = "Weapon";
    public WeaponID weaponID;
    public string bundleName;
    public float deliveryTime;
    public float handInaccuracy = 1;
    public float aimInaccuracy = 1;
    public float recoil = 1;
    public float handling = 1;
    public float damage = 1;
    public float push = 1;
    public float fireRate = 1;
    public int magazineSize;
    public int magazineCount;
    public float reloadSpeed = 1;
    public TriggerSystem triggerSystem = TriggerSystem.none;
    public bool suppresor = false;
    public int currentBulletsInMagazine;
    public int currentBulletsTotal;
    public WeaponType weaponType;
    public WeaponSlotType weaponSlotType;
    public WeaponCategory weaponCategory;
    public Crosshair crosshair;
    public CameraFOVs aimFov = CameraFOVs.normal;
    public Transform sniperScope;

    /// <summary>
    /// These indices start at -1, while camoIndex and the power indices start at 0; neither
    /// constructor assigns them.
    /// </summary>
    public int barrelIndex = -1;
    public int bodyIndex = -1;
    public int gripIndex = -1;
    public int magazineIndex = -1;
    public int muzzleIndex = -1;
    public int scopeIndex = -1;
    public int sideIndex = -1;
    public int sticker1Index = -1;
    public int sticker2Index = -1;
    public int sticker3Index = -1;
    public int stockIndex = -1;
    public int triggerIndex = -1;

    public int camoIndex = 0;

    public List<int> railIndex;

    public int basicPowerIndex = 0;
    public int currentPowerIndex = 0;
    public int maxPowerIndex = 0;

    public bool shouldDoScreenshot = true;

    private WeaponShopAttributes att;

    // Black Market
    public WaitingTimer blackMarketTimer;
    public WaitingTimer blackMarketSaleTimer;
    public int requiredRank;
    public int earlyAccessRank;
    public bool isBlackMarketWeapon;
    public float blackMarketCountdown;
    public float blackMarketSaleActivationCountdown;

    // Sale
    public bool isSale;
    public int saleRequiredRank;
    public int saleLimitedRank;
    public float salePercent;

    // Preferences
    private PlayerPreferences playerPreferences;
    private PerkPreferences perkPreferences;
}
