/*
 * Keeps the player's progress in the settings object: currency balances with per-level tallies, XP
 * and rank, stars, health and armor, and the daily and first-day bonus state. Awake restores
 * values from SaveLoad.data or seeds first-start defaults, and SaveData copies the same fields
 * back. Start and Init look up the scene components that later calls depend on. Earnings pass
 * through tutorial gating and daily buff multipliers before they are added, and XP gains can raise
 * the rank, which pays rank rewards through the bucks and OM managers. Init must have run before a
 * rank-up or a daily reward, because those use the managers it finds.
 */
using UnityEngine;
using System;
using Brarozo.UtilityFunctions;
using Brarozo.InAppPurchase;

public class PlayerPreferences : MonoBehaviour
{
	/// <summary>
	/// Its PlayerAttributes component holds max health, max armor and regeneration. LoadSettings
	/// passes the prefab to InitUpgrades, and Start reads its attributes.
	/// </summary>
	public Transform playerPrefab;
	/// <summary>
	/// Backing store for the currency, XP, rank, star and counter properties; those properties only
	/// read and write its fields, and LoadData overwrites them from the save.
	/// </summary>
	public PlayerState settings;

	/// <summary>
	/// Holds the streak state (current day, progress, last claim time and buff multipliers) that
	/// CheckDailyBonus, GetDailyBonus, AddOM and AddXP read.
	/// </summary>
	public DailyBonus dailyBonus;

    /// <summary>
    /// These references are filled in Start and Init rather than here, so they are null until those
    /// run.
    /// </summary>
    OMsManager omsManager;
	BucksManager bucksManager;
	PlayerAttributes attributes;
	RankPreferences rankPreferences;
	MissionsManager missionsManager;
	AchievementManager achievementManager;
    AchievementPreferences achievementPreferences;
    InGameNotificationManager inGameNotificationManager;
    SupportPreferences supportPreferences;

	/// <summary>
	/// AddXP sets it to true on a rank-up; Awake starts it at false and nothing here clears it
	/// again.
	/// </summary>
	public bool JustRanked { get; set; }

	/// <summary>
	/// Guards LoadSettings so that InitUpgrades runs once per instance.
	/// </summary>
	public bool isFirstTime = true;

    public bool showNotificationsPopUp = true;

	/// <summary>
	/// Capped at 20 by IncreaseLastChancePrice and persisted through SaveData and LoadData.
	/// </summary>
	int lastChancePrice;

	public RankPreferences RankPreferences 
	{ 
		get { return rankPreferences; } 
	}

	public int LastChancePrice
	{
		get { return lastChancePrice; }
	}

    void Awake()
	{
        // Runs first, so the upgrade setup on settings happens before saved values are loaded into
        // it.
        LoadSettings();
		
		rankPreferences = GetComponent<RankPreferences>();
		// Computed from whatever rank settings holds at this point, before LoadData replaces the
		// rank.
		settings.xpNeeded = xpNeeded();

		JustRanked = false;

        // A returning player gets the saved values; a first start instead seeds the popup timers
        // and the lifetime bucks total.
        if (!SaveLoad.data.firstStart)
        {
            LoadData();
        }
        else
        {
            settings.rateUs = new RateUsManager.RateUs();
            settings.rateUs.ratedUs = false;
            settings.rateUs.rateShowingCount = 0;
            // Backdating by waitingTime + 1 hours makes the waiting period count as already
            // elapsed, so the rate prompt is not held back on a first start. Example: a
            // waitingTime of 24 gives a time 25 hours ago.
            settings.rateUs.lastRateShowingTime = DateTime.Now.AddHours(-(RateUsManager.Instance.waitingTime + 1));

            settings.registerNotification = new RegisterNotificationManager.RegisterNotification();
            settings.registerNotification.registered = false;
            settings.registerNotification.registerNotificationShowingCount = 0;
            // Same backdating as the rate prompt, so the register prompt starts in FirstShow with
            // its wait already over.
            settings.registerNotification.lastRegisterNotificationShowingTime = DateTime.Now.AddHours(-(RegisterNotificationManager.Instance.waitingTime + 1));
            settings.registerNotification.state = RegisterNotificationManager.RegisterNotificationState.FirstShow;

            showNotificationsPopUp = true;

            // Seeds the lifetime total with the starting balance, since nothing has gone through
            // AddBucks yet.
            TotalBucks = BucksCount;
        }
    }
	
    //inicializace nactenych hodnot pro prvni level (ob new game)
    void Start()
    {
		// With the debug flag set and the tutorial switched off, the shop tutorial is marked done.
		if (settings.ISDEBUG)
		{
			if (!settings.debugTutorialActive)
			{
				ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.Done);

			}
		}

		// attributes must be assigned before RefreshArmorData, because the setters it calls write
		// into it.
		attributes = playerPrefab.GetComponent<PlayerAttributes>();
		achievementManager = GameObject.FindGameObjectWithTag("AchievementManager").GetComponent<AchievementManager>();
        achievementPreferences = GameObject.Find("GameSettings").GetComponent<AchievementPreferences>();
        supportPreferences = GetComponent<SupportPreferences>();

		RefreshArmorData();
    }

	/// <summary>
	/// Copies the equipped armor's total attributes into the player's max values and regeneration
	/// rates. Current health and armor are not touched, so ResetHealth or ResetArmor is needed to
	/// refill them.
	/// </summary>
	public void RefreshArmorData()
	{
		ArmorPreferences ap = GameObject.Find("GameSettings").GetComponent<ArmorPreferences>();

		SetMaxArmor(ap.CurrentArmor.TotalArmorAttributes.armor);
		SetMaxHealth(ap.CurrentArmor.TotalArmorAttributes.health);
		SetArmorRegeneration(ap.CurrentArmor.TotalArmorAttributes.armorRegeneration);
		SetHealthRegeneration(ap.CurrentArmor.TotalArmorAttributes.healthRegeneration);
	}

    /// <summary>
    /// Copies the persisted subset of state into SaveLoad.data and makes no save call itself.
    /// Per-level tallies, dead enemies and current health or armor are not included.
    /// </summary>
    public void SaveData()
    {
        SaveLoad.data.playerPreferences.OMCount = settings.OMCount;
        SaveLoad.data.playerPreferences.bucksCount = settings.bucksCount;
        SaveLoad.data.playerPreferences.totalBucks = settings.totalBucks;
        SaveLoad.data.playerPreferences.currentRank = this.CurrentRank;
        SaveLoad.data.playerPreferences.currentDayDaily = dailyBonus.currentDay;
        SaveLoad.data.playerPreferences.dailyProgressReseted = dailyBonus.progressReseted;
        SaveLoad.data.playerPreferences.currentDayProgress = dailyBonus.currentDayProgress;
        SaveLoad.data.playerPreferences.lastTakenDaily = dailyBonus.lastDayTaken;
        SaveLoad.data.playerPreferences.lastTakenBBValue = dailyBonus.lastBBValue;
        SaveLoad.data.playerPreferences.lastTakenBOMValue = dailyBonus.lastOMValue;
        SaveLoad.data.playerPreferences.lastTakenBXPValue = dailyBonus.lastXPValue;
        SaveLoad.data.playerPreferences.currentXP = this.CurrentXP;
        SaveLoad.data.playerPreferences.starsCount = StarsCount;
        SaveLoad.data.playerPreferences.lastChancePrice = lastChancePrice;
        SaveLoad.data.playerPreferences.rateUs = settings.rateUs;
        SaveLoad.data.playerPreferences.registerNotification = settings.registerNotification;
        SaveLoad.data.playerPreferences.showNotificationsPopUp = this.showNotificationsPopUp;
        SaveLoad.data.playerPreferences.deathsInRow = this.DeathsInRow;
		SaveLoad.data.playerPreferences.aftermatchNoTip = this.AftermatchNoTip;
        SaveLoad.data.playerPreferences.omgRain = settings.omgRain;
    }

    /// <summary>
    /// Mirrors SaveData. With the debug flag set, balances, rank and stars come from the debug
    /// fields instead of the save, and totalBucks is left as it is; every other field always comes
    /// from the save.
    /// </summary>
    public void LoadData()
    {
        if (settings.ISDEBUG)
        {
            settings.bucksCount = settings.debugBucks;
            settings.OMCount = settings.debugOM;
            settings.currentRank = settings.debugRank;
            StarsCount = settings.debugStarsCount;

            // Debug with the tutorial off forces every tutorial state to done; debug with the
            // tutorial on restarts from the intro tutorial.
            if (!settings.debugTutorialActive)
			{
                Tutorial.TutorialState = TutorialState.done;
				SaveLoad.data.tutorialFirstStart = false;
				SaveLoad.data.tutorialState = TutorialState.done;
			}
			else
			{
				//pri openingu hry fot new tutorialu, v jinem pripade neovlivnuje
				SaveLoad.data.tutorialState = TutorialState.introTutorial;
			}
        }
        else
        {
            settings.OMCount = SaveLoad.data.playerPreferences.OMCount;
            settings.bucksCount = SaveLoad.data.playerPreferences.bucksCount;
            settings.totalBucks = SaveLoad.data.playerPreferences.totalBucks;
            settings.currentRank = SaveLoad.data.playerPreferences.currentRank;
            StarsCount = SaveLoad.data.playerPreferences.starsCount;
        }

		AftermatchNoTip = SaveLoad.data.playerPreferences.aftermatchNoTip;
		DeathsInRow = SaveLoad.data.playerPreferences.deathsInRow;
        dailyBonus.currentDay = SaveLoad.data.playerPreferences.currentDayDaily;
        dailyBonus.currentDayProgress = SaveLoad.data.playerPreferences.currentDayProgress;
        dailyBonus.lastDayTaken = SaveLoad.data.playerPreferences.lastTakenDaily;
        dailyBonus.lastBBValue = SaveLoad.data.playerPreferences.lastTakenBBValue;
        dailyBonus.lastOMValue = SaveLoad.data.playerPreferences.lastTakenBOMValue;
        dailyBonus.lastXPValue = SaveLoad.data.playerPreferences.lastTakenBXPValue;
        dailyBonus.progressReseted = SaveLoad.data.playerPreferences.dailyProgressReseted;
        this.CurrentXP = SaveLoad.data.playerPreferences.currentXP;
        this.lastChancePrice = SaveLoad.data.playerPreferences.lastChancePrice;
        settings.rateUs = SaveLoad.data.playerPreferences.rateUs;
        settings.registerNotification = SaveLoad.data.playerPreferences.registerNotification;
        settings.omgRain = SaveLoad.data.playerPreferences.omgRain;
        showNotificationsPopUp = SaveLoad.data.playerPreferences.showNotificationsPopUp;
    }

    /// <summary>
    /// Finds the managers by tag. It must run before ResetBucksManager, a rank-up in AddXP or
    /// GetDailyBonus, and each tagged object must exist, or GetComponent is called on null.
    /// </summary>
    public void Init()
    {
        GameObject gm = GameObject.FindGameObjectWithTag("GameMaster");
        missionsManager = gm.GetComponent<MissionsManager>();
        inGameNotificationManager = GameObject.FindGameObjectWithTag("InGameNotificationManager").GetComponent<InGameNotificationManager>();
        bucksManager = GameObject.FindGameObjectWithTag("BucksManager").GetComponent<BucksManager>();
        omsManager = GameObject.FindGameObjectWithTag("OMsManager").GetComponent<OMsManager>();
    }

	public void ResetBucksManager()
	{
		bucksManager.ResetBucksManager();
	}

    /// <summary>
    /// Spendable balance. RemoveBucks lowers it, and AddBucks raises it together with LevelBucks
    /// and TotalBucks.
    /// </summary>
    public int BucksCount
    {
        get
        {
            return settings.bucksCount;
        }
        set
        {
            settings.bucksCount = value;
        }
    }

    /// <summary>
    /// Bucks earned in the current level; ResetLevelBucks clears it.
    /// </summary>
    public int LevelBucks
    {
        get
        {
            return settings.levelBucks;
        }
        private set
        {
            settings.levelBucks = value;
        }
    }

    /// <summary>
    /// Lifetime earnings. AddBucks raises it and spending never lowers it, unlike BucksCount.
    /// </summary>
    public int TotalBucks
    {
        get
        {
            return settings.totalBucks;
        }
        private set
        {
            settings.totalBucks = value;
        }
    }

	/// <summary>
	/// Adds the bucks.
	/// </summary>
	/// <param name='c'>
	/// Množství připočítaných peněz do herního systému
	/// </param>
    public void AddBucks(int c, bool enableTutorial = false)
    {
        // The same amount goes to the balance, the level tally and the lifetime total. Unlike
        // AddOM and AddXP, no tutorial gating or buff multiplier is applied; the achievement
        // manager's money check runs afterwards.
        BucksCount += c;
        LevelBucks += c;
        TotalBucks += c;

		achievementManager.CheckMoney();
    }

	/// <summary>
	/// Removes the bucks.
	/// </summary>
	/// <returns> true, pokud si hrac muze koupit danou zbran
	/// false, pokud si hrac nemuze koupit danou zbran
	/// </returns>
	/// <param name='c'>
	/// Množství odečtených peněz z herního systému
	/// </param>
	public bool RemoveBucks(int c)
	{
        // Deducts only when the balance stays at or above zero. Example: with 100 bucks, c = 150
        // returns false and leaves the balance unchanged, while c = 100 leaves 0 and returns true.
        if ((BucksCount - c) >= 0)
        {
			BucksCount -= c;
			return true;
        }

        return false;
    }

    public void ResetLevelBucks()
    {
        LevelBucks = 0;
    }

    /// <summary>
    /// Spendable OM. The private setter means changes go through AddOM, RemoveOM or LoadData.
    /// </summary>
    public int OMCount
    {
        get
        {
            return settings.OMCount;
        }
        private set
        {
            settings.OMCount = value;
        }
    }

    /// <summary>
    /// OM earned in the current level; ResetLevelOM clears it.
    /// </summary>
    public int LevelOM
    {
        get
        {
            return settings.levelOM;
        }
        private set
        {
            settings.levelOM = value;
        }
    }
	
	/// <summary>
	/// Adds the O.
	/// </summary>
	/// <param name='o'>
	/// Množství připočítaných OM do herního systému
	/// </param>
	/// <param name='enableTutorial'>
	/// Pokud je nastaveno na true, tak i v průběhu tutoriálu se hráči připočítají OM, jinak ne
	/// </param>
	public void AddOM(int o, bool enableTutorial = false)
    {
		// During the tutorial the amount is zeroed unless the caller opts in; the method still
		// continues and adds zero.
		if (Tutorial.TutorialState != TutorialState.done && !enableTutorial) {
			o = 0;
		}

        // Scales the amount by the daily OM buff and truncates the result. Example: o = 15 with a
        // 1.5 buff gives 22.
        int adjustedValue = (int)(o * GetDailyBonusBuffValue(BonusBuff.om));

		OMCount += adjustedValue;
        LevelOM += adjustedValue;
    }

	/// <summary>
	/// Removes the O.
	/// </summary>
	/// <returns>
	/// 	<c>true</c> if this instance remove O the specified o; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='o'>
	/// O.
	/// </param>
	public bool RemoveOM(int o)
    {
        // Same rule as RemoveBucks: no deduction, and false, when the balance would drop below
        // zero.
        if ((OMCount - o) >= 0)
        {
            OMCount -= o;
			return true;
        }

        return false;
    }

    /// <summary>
    /// Converts the bucks above the current balance into OM at a rank-based rate, rounded to a
    /// whole number. A bucks value below the balance gives zero or a negative result.
    /// </summary>
    public int BucksToOM(int bucks)
    {
        //define parameters for caluclation
        float relatorFactorMod = 250f * (CurrentRank / 3f);  //(factor by rank)
        // The rate is 250 for every three ranks, clamped to the range 250 to 1000. Example: rank 6
        // gives 500, so bucks 1500 with a balance of 500 returns (1500 - 500) / 500 = 2. Rank 0 is
        // raised to 250, and rank 15 is capped at 1000.
        if (relatorFactorMod > 1000f) // set max factor
        {
            relatorFactorMod = 1000f;
        }
        if (relatorFactorMod < 250f) // set min factor
        {
            relatorFactorMod = 250f;
        }
        
        return Mathf.RoundToInt((bucks - BucksCount) / relatorFactorMod);
    }

    public void ResetLevelOM()
    {
        LevelOM = 0;
    }

    /// <summary>
    /// Consecutive deaths counter. AddDeathsInRow raises it, ResetDeathsInRow clears it, and
    /// SaveData persists it.
    /// </summary>
    public int DeathsInRow
    {
        get
        {
            return settings.deathsInRow;
        }
        private set
        {
            settings.deathsInRow = value;
        }
    }

    public void AddDeathsInRow()
    {
        DeathsInRow += 1;
    }

    public void ResetDeathsInRow()
    {
        DeathsInRow = 0;
    }

    /// <summary>
    /// Counter raised by AddAftermatchNoTip, cleared by ResetAftermatchNoTip, and persisted like
    /// DeathsInRow.
    /// </summary>
    public int AftermatchNoTip
    {
        get
        {
            return settings.aftermatchNoTip;
        }
        private set
        {
			settings.aftermatchNoTip = value;
        }
    }

    public void AddAftermatchNoTip()
    {
		AftermatchNoTip += 1;
    }
	
	public void ResetAftermatchNoTip()
	{
		AftermatchNoTip = 0;
	}

    /// <summary>
    /// Running XP total. It is not reset on a rank-up, and each rank's requiredXP is compared
    /// against this total.
    /// </summary>
    public int CurrentXP
    {
        get
        {
            return settings.currentXP;
        }
        private set
        {
            settings.currentXP = value;
        }
   }

    /// <summary>
    /// XP earned in the current level; ResetLevelXP clears it.
    /// </summary>
    public int LevelXP
    {
        get
        {
            return settings.levelXP;
        }
        private set
        {
            settings.levelXP = value;
        }
    }

    public void ResetLevelXP()
    {
        LevelXP = 0;
    }

    public int LevelStarsCount
    {
        get
        {
            return settings.levelStarsCount;
        }
        private set
        {
            settings.levelStarsCount = value;
        }
    }

    public void ResetLevelStarsCount()
    {
        LevelStarsCount = 0;
    }

    /// <summary>
    /// Lifetime stars; AddStar raises it together with LevelStarsCount.
    /// </summary>
    public int StarsCount
    {
        get
        {
            return settings.starsCount;
        }
        private set
        {

            settings.starsCount = value;
        }
    }

    public void AddStar()
    {
        StarsCount += 1;
        LevelStarsCount += 1;

		achievementManager.CheckCollectStars();
    }
	
	/// <summary>
	/// Adds the xp.
	/// </summary>
	/// <param name='xp'>
	/// Množství připočítaných XP do herního systému
	/// </param>
	/// <param name='enableTutorial'>
	/// Pokud je nastaveno na true, tak i v průběhu tutoriálu se hráči připočítají XP, jinak ne
	/// </param>
	public void AddXP(int xp, bool enableTutorial = false)
    {        
		// During the tutorial XP is zeroed unless the caller opts in.
		if (Tutorial.TutorialState != TutorialState.done && !enableTutorial) {
			xp = 0;
		}

		// The elite account adjustment comes first, then the daily XP buff, with the product
		// truncated to an int.
		xp = EliteAccount.Current.GetAdjustedValue(xp);
		xp = (int)(xp * GetDailyBonusBuffValue(BonusBuff.xp));
        CurrentXP += xp;
        LevelXP += xp;

        // A rank-up needs the running XP at or past the current rank's requirement and a higher
        // rank defined in rankSettings. At most one rank is gained per call even if the XP covers
        // several thresholds; the next call checks again. Example: requirement 2500, XP 2400 and a
        // gain of 300 give 2700 and one rank-up.
        if ((CurrentXP - xpNeeded()) >= 0 && CurrentRank + 1 < rankPreferences.rankSettings.Length)
        {
			JustRanked = RateUsManager.Instance.JustRanked = true;

			print("<color=green>Zvedam rank z " + CurrentRank + " na " + (CurrentRank + 1) + ".</color>");

			// The reward comes from the settings of the rank being completed and is paid in bucks
			// or OM according to its currency.
			if (CurrentRankSettings.currency == Currency.bucks)
            {
                bucksManager.AddRankBucks(CurrentRankSettings.reward);
            }
            else
            {
                omsManager.AddRankOMs(CurrentRankSettings.reward);
            }
            // Each support listed for the rank adds its count to the matching support slot;
            // supportPreferences is set in Start.
            foreach (RankPreferences.RankSettings.SupportsForRank sforr in CurrentRankSettings.supportsForRank)
            {
                int supportIndex = supportPreferences.GetSupportIndex(sforr.support);
                supportPreferences.Supports[supportIndex].AddSupport(sforr.count);
            }
            
            settings.xpNeeded = xpNeeded();
            // Incremented only after the rewards above, because they index the old rank.
            CurrentRank++;
			
			achievementManager.CheckRank();
            GCAchievements.Instance.ShowWeaponsInGCAchivements();
            // The achievement check and the notification run after the increment, so they see the
            // new rank.
            inGameNotificationManager.AddRankNotification(CurrentRank);
        }
    }

	/// <summary>
	/// Buys for price.
	/// </summary>
	/// <returns>
	/// false, pokud hrac nema dostatek penez (false) / true, pokud dostatek vlastni
	/// </returns>
	/// <param name='currency'>
	/// mena, ve které se nakupu za danou cenu
	/// </param>
	/// <param name='price'>
	/// Cena v dané měne
	/// </param>
	public bool BuyForPrice(Currency currency, int price)
	{
		// Any currency other than bucks is paid in OM.
		bool succes = false;

		if (currency == Currency.bucks)
		{
			succes = RemoveBucks(price);
		}
		else
		{
			succes = RemoveOM(price);
		}

		return succes;
	}

    //aktualni rank hrace
    public int CurrentRank
    {
        get
        {
            return settings.currentRank;
        }
        private set
        {
            settings.currentRank = value;
        }
    }
    

	/// <summary>
	/// Fraction of the way through the current rank. Example: a previous requirement of 1000, a
	/// current one of 2500 and 1600 XP give (1600 - 1000) / (2500 - 1000) = 0.4. At rank 0 the base
	/// is 0.
	/// </summary>
	public float CurrentRankProgress
	{
		get
		{
			RankPreferences.RankSettings rankSettingsPrevious = PreviousRankSettings;
			
			int xpSubstraction = 0;

			if(rankSettingsPrevious != null)
			{
				xpSubstraction = PreviousRankSettings.requiredXP;
			}

			return (float)(CurrentXP - xpSubstraction) / (float)(xpNeeded() - xpSubstraction);
		}
	}

	/// <summary>
	/// XP gained since the previous rank's threshold; the example above gives 600.
	/// </summary>
	public float XpToNextRank
	{
		get
		{
			RankPreferences.RankSettings tempPrevious = PreviousRankSettings;

			int xpSubstraction = 0;
			if(tempPrevious != null)
			{
				xpSubstraction = PreviousRankSettings.requiredXP;
			}

			return CurrentXP - xpSubstraction;
		}
	}

	/// <summary>
	/// XP span between the previous and the current threshold; the example above gives 1500.
	/// </summary>
	public float XpToNextRankTotal
	{
		get
		{
			RankPreferences.RankSettings tempPrevious = PreviousRankSettings;

			int xpSubstraction = 0;
			if(tempPrevious != null)
			{
				xpSubstraction = PreviousRankSettings.requiredXP;
			}


			return xpNeeded() - xpSubstraction;
		}
	}


    public float GetCurrentHealth()
    {
        return settings.curHealth;
    }
    public float GetCurrentArmor()
    {
        return settings.curArmor;
    }


    public float GetHealthRegeneration()
    {
        return attributes.healthRegeneration;
    }

    /// <summary>
    /// The setters write into the playerPrefab's PlayerAttributes found in Start; RefreshArmorData
    /// is their caller here.
    /// </summary>
    public void SetHealthRegeneration(float healthRegeneration)
    {
		attributes.healthRegeneration = healthRegeneration;
    }

    public float GetArmorRegeneration()
    {   
        return attributes.armorRegeneration;
    }
    
    public void SetArmorRegeneration(float armorRegeneration)
    {
		attributes.armorRegeneration = armorRegeneration;
    }

    public float GetMaxHealth()
    {
        return attributes.maxHealth;
    }

    public void SetMaxHealth(float maxHealth)
    {
		attributes.maxHealth = maxHealth;
	}

    public float GetMaxArmor()
    {
        return attributes.maxArmor;
    }

    public void SetMaxArmor(float maxArmor)
    {
		attributes.maxArmor = maxArmor;
    }

	/// <summary>
	/// Refills health to the current maximum and asks the pulsing manager to stop the medkit pulse.
	/// </summary>
	public void ResetHealth()
	{
		settings.curHealth = attributes.maxHealth;
        NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfMedkit();
	}

	public void ResetArmor()
	{
		settings.curArmor = attributes.maxArmor;
        NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfArmor();
	}

    /// <summary>
    /// Clamps the value to the range 0 to maxHealth. Example: with a max of 100, h = 130 stores 100
    /// and h = -5 stores 0.
    /// </summary>
    public void SetHealth(float h)
    {
        settings.curHealth = h;
        if (settings.curHealth > attributes.maxHealth)
        {
            settings.curHealth = attributes.maxHealth;
        }
        
        if (settings.curHealth < 0)
        {
            settings.curHealth = 0;
        }
    }

    /// <summary>
    /// Same clamp as SetHealth, against maxArmor.
    /// </summary>
    public void SetArmor(float a)
    {
        settings.curArmor = a;
        if (settings.curArmor > attributes.maxArmor)
        {
            settings.curArmor = attributes.maxArmor;
        }
        
        if (settings.curArmor < 0)
        {
            settings.curArmor = 0;
        }
    }

    /// <summary>
    /// Clamps only at the maximum, not at zero. The medkit pulse is stopped only for a positive
    /// amount.
    /// </summary>
    public void AddHealth(float health)
    {
        float cH = settings.curHealth;
        float mH = attributes.maxHealth;

        cH += health;
        if (cH > mH)
        {
            cH = mH;
        }
        settings.curHealth = cH;
        if (health > 0.0f)
        {
            NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfMedkit();
        }
		
    }

	/// <summary>
	/// percent is a fraction of max health: 0.25 with a max of 200 adds 50, capped at the max.
	/// </summary>
	public void AddPercentHealth(float percent)
	{
		float cH = settings.curHealth;
		float mH = attributes.maxHealth;

		float health = percent * mH;
		
		cH += health;
		if (cH > mH)
		{
			cH = mH;
		}
		settings.curHealth = cH;

        if (percent > 0.0f)
        {
            NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfMedkit();
        }
	}

    /// <summary>
    /// Same as AddHealth for armor; a positive gain stops the armor pulse.
    /// </summary>
    public void AddArmor(float armor)
    {
        float cA = settings.curArmor;
        float mA = attributes.maxArmor;

        cA += armor;
        if (cA > mA)
        {
            cA = mA;
        }
        settings.curArmor = cA;
        
        if (armor > 0.0f)
        {
            NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfArmor();
        }
    }

	/// <summary>
	/// percent is a fraction of max armor, as in AddPercentHealth.
	/// </summary>
	public void AddPercentArmor(float percent)
	{
		float cA = settings.curArmor;
		float mA = attributes.maxArmor;
		
		float armor = percent * mA;
		
		cA += armor;
		if (cA > mA)
		{
			cA = mA;
		}
		settings.curArmor = cA;

        if (percent > 0.0f)
        {
            NGuiSupportPulsingManager.Instance.TryDeactivatePulsingOfArmor();
        }
	}

    /// <summary>
    /// Armor absorbs damage first and any excess spills into health. Example: armor 20, health 100
    /// and d = 50 leave armor at -30, so health becomes 70 and armor is then set to 0. Both values
    /// end clamped at zero.
    /// </summary>
    public void AddDamage(float d) //damage is positive
    {
        settings.curArmor -= d;
        if (settings.curArmor < 0)
        {
            settings.curHealth += settings.curArmor;
        }
        
        if (settings.curArmor < 0)
        {
            settings.curArmor = 0;
        }
        if (settings.curHealth < 0)
        {
            settings.curHealth = 0;
        }

        // Both pulses are requested on every call, including when d is zero.
        NGuiSupportPulsingManager.Instance.TryActivatePulsingOfMedkit();
        NGuiSupportPulsingManager.Instance.TryActivatePulsingOfArmor();
    }

    /// <summary>
    /// Counts the kill and routes its XP through AddXP, so tutorial gating, buffs and rank-ups all
    /// apply.
    /// </summary>
    public void AddDeadEnemy(int xp)
    {
        settings.deadEnemies += 1;
        AddXP(xp);
    }

    /// <summary>
    /// Returns the current rank's requirement, or 0 once the rank is past the end of rankSettings.
    /// AddXP's Length check keeps rank-ups inside the array.
    /// </summary>
    int xpNeeded()
    {
        if(CurrentRank < rankPreferences.rankSettings.Length)
        {
            return rankPreferences.rankSettings[CurrentRank].requiredXP;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Indexes rankSettings directly, so CurrentRank must be below its Length.
    /// </summary>
    public RankPreferences.RankSettings CurrentRankSettings
    {
        get
        {
            return rankPreferences.rankSettings[CurrentRank];
        }
    }

	/// <summary>
	/// Returns null at rank 0; the progress properties treat that as a base of zero XP.
	/// </summary>
	public RankPreferences.RankSettings PreviousRankSettings
	{
		get
		{
			if (CurrentRank - 1  >= 0)
			{
				return rankPreferences.rankSettings[CurrentRank - 1];
			}
			else
			{
				return null;
			}

		}
	}

    public int GetDeadEnemies()
    {
        return settings.deadEnemies;
    }

    public void SetDeadEnemies(int d)
    {
        settings.deadEnemies = d;
    }
    
    /// <summary>
    /// isFirstTime is cleared before InitUpgrades runs, so the upgrade setup happens once per
    /// instance.
    /// </summary>
    void LoadSettings()
    {
        if (isFirstTime == true)
        {
            isFirstTime = false;
            settings.InitUpgrades(playerPrefab);
        }
    }

    /// <summary>
    /// Grants a one-off 10000 bucks gift 16 hours after the first start while the visit count is
    /// below 3. Both flags are set before the payout, so later calls skip it.
    /// </summary>
    public void CheckFirstDayBonus()
    {
        // When this flag combination holds, the bonus is marked cancelled, which blocks the grant
        // below.
        if (!SaveLoad.data.firstStart_V1_0 && SaveLoad.data.CheckDownloadedWeapon_V1_0_2)
        {
            SaveLoad.data.isFirstDayBonusCancelled = true;
        }

        if (SaveLoad.data.visitGameCount < 3 &&     // first day bonus is activate at beginining
            !SaveLoad.data.isFirstDayBonusRewarded &&
            !SaveLoad.data.isFirstDayBonusCancelled)
        {
            DateTime dt = SaveLoad.data.firstStartDateTime;
            dt = dt.AddHours(16);

            // Example: a first start at 08:00 makes the gift payable on any check after 00:00 the
            // next day.
            if (dt < DateTime.Now)      // day bonus was executed and rewarded
            {
                SaveLoad.data.isFirstDayBonusRewarded = true;
                SaveLoad.data.isFirstDayBonusEnded = true;


                AddBucks(10000);
                PopUpManager.Instance.AddGiftPopUp(Currency.bucks, 10000);
            }
        }
    }

    /// <summary>
    /// Classifies the last claim by whole-day index. No claim on record resets the streak, the same
    /// day blocks a claim, the next day continues the streak, and any other gap resets it.
    /// </summary>
    public void CheckDailyBonus()
    {
        
        int dayInSeconds = 86400;

        // Both timestamps get the same offset and are divided into whole-day indices, so only the
        // day index is compared, not the hour. Example: 1,641,600,000 seconds divided by 86400
        // gives day 19000.
        int lastTakenPlusOffset = (dailyBonus.lastDayTaken + UtilityFunctionsController.GetLocalTimezoneOffset());
		int lastTakenDay = lastTakenPlusOffset / dayInSeconds;
        int currentDay = ((int)((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1).ToLocalTime())).TotalSeconds + UtilityFunctionsController.GetLocalTimezoneOffset()) / dayInSeconds;

        // A zero in either field means no claim is on record, so the streak starts fresh at day
        // index 0 with every buff back to 1.
        if (dailyBonus.lastDayTaken == 0 || dailyBonus.currentDay == 0)
        {
            dailyBonus.currentDay = 0;
            dailyBonus.currentDayProgress = 0;
            dailyBonus.currentDayTarget = 1;
            dailyBonus.lastDayTaken = 0;
            dailyBonus.lastBBValue = 1.0f;
            dailyBonus.lastOMValue  = 1.0f;
            dailyBonus.lastXPValue  = 1.0f;
            dailyBonus.isAvailableToday = true;
        }
        else if (lastTakenDay == currentDay)
        {
            // Already claimed today.
            dailyBonus.isAvailableToday = false;
        }
        else if((lastTakenDay + 1) == currentDay)
        {

            // On a next-day claim, yesterday's buffs expire. Progress ends one below the target,
            // so a single CheckForDailyReward call reaches it.
            dailyBonus.lastBBValue = 1.0f;
            dailyBonus.lastOMValue  = 1.0f;
            dailyBonus.lastXPValue  = 1.0f;
            if (!dailyBonus.progressReseted)
            {
                dailyBonus.currentDayProgress = 0;
                dailyBonus.progressReseted = true;
            }
            // After the seventh reward currentDay is 7, which GetDailyBonus has no case for.
            // Holding it at 6 repeats the last day's rewards on each further day of the streak.
            if (dailyBonus.currentDay == 7)
            {
                dailyBonus.currentDay=6;
                dailyBonus.currentDayTarget = dailyBonus.currentDay + 1;

            }

            dailyBonus.currentDayProgress = dailyBonus.currentDayTarget - 1;
            dailyBonus.isAvailableToday = true;
        }
        else   
        {
            // A gap of two or more days, or a clock that moved backward, resets the streak as the
            // first branch does.
            dailyBonus.currentDay = 0;
            dailyBonus.currentDayProgress = 0;
            dailyBonus.currentDayTarget = 1;
            dailyBonus.lastDayTaken = 0;
            dailyBonus.lastBBValue = 1.0f;  
            dailyBonus.lastOMValue  = 1.0f; 
            dailyBonus.lastXPValue  = 1.0f; 
            dailyBonus.isAvailableToday = true;
        }
    }

    public bool IsDailyBonusAvailable()
    {
        return dailyBonus.isAvailableToday;
    }

    /// <summary>
    /// Adds one step of progress and reports whether the target is reached. Progress is not
    /// clamped, so later calls keep returning true.
    /// </summary>
    public bool CheckForDailyReward()
    {
        bool rewardShow=false;
        dailyBonus.currentDayProgress++;
        if (dailyBonus.currentDayProgress >= dailyBonus.currentDayTarget)
        {
            rewardShow = true;
        }
        return rewardShow;
    }

    public DailyBonusReward[] GetDailyBonus()
    {
        // Defaults to day1, so an index outside 0 to 6 still yields an array.
        DailyBonusReward[] rewards=dailyBonus.day1;
        switch (dailyBonus.currentDay)
        {
            case 0:
                rewards = dailyBonus.day1;
                break;
            case 1:
                rewards = dailyBonus.day2;
                break;
            case 2:
                rewards = dailyBonus.day3;
                break;
            case 3:
                rewards = dailyBonus.day4;
                break;
            case 4:
                rewards = dailyBonus.day5;
                break;
            case 5:
                rewards = dailyBonus.day6;
                break;
            case 6:
                rewards = dailyBonus.day7;
                break;
        }

        for (int i = 0; i < rewards.Length; i++)
        {
            DailyBonusReward db = rewards[i];
            if (db.rewardType == RewardType.bucks)
            {
                // In a scene with a GameMaster, the bucks go through the GameManager's bonus score
                // instead of AddBucks. The bucks manager record is made either way, which needs
                // Init to have run.
                GameObject gameMaster = GameObject.FindWithTag("GameMaster");
                if (gameMaster)
                {
                    gameMaster.GetComponent<GameManager>().AddBonusScore((int)db.rewardValue);  
                }
                else
                {
                    AddBucks((int)db.rewardValue);
                }   
                bucksManager.AddDailyRewardBucks((int)db.rewardValue);
            }
            else if (db.rewardType == RewardType.om)
            {
                // OM and XP rewards go through AddOM and AddXP, so tutorial gating, any buff
                // already stored and XP rank-ups apply.
                AddOM((int)db.rewardValue);
                omsManager.AddDailyRewardOMs((int)db.rewardValue);
            }
            else if (db.rewardType == RewardType.xp)
            {
                AddXP((int)db.rewardValue);
            }
            else if (db.rewardType == RewardType.buff)
            {
                // A buff reward replaces the stored multiplier. Later AddOM and AddXP calls read
                // it through GetDailyBonusBuffValue, and a next-day CheckDailyBonus sets it back
                // to 1.
                if (db.buffType == BonusBuff.bucks)
                    dailyBonus.lastBBValue = db.rewardValue;
                else if (db.buffType == BonusBuff.om)
                    dailyBonus.lastOMValue = db.rewardValue;
                else if (db.buffType == BonusBuff.xp)
                    dailyBonus.lastXPValue = db.rewardValue;
            }
            else if (db.rewardType == RewardType.support)
            {
                // Each listed support type adds the reward count to the slot found by
                // GetSupportIndex.
                switch (db.suppType)
                {
                    case SupportType.adrenaline:
                        break;
                    case SupportType.airstrikeHard:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.airstrikeHard)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.airstrikeMedium:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.airstrikeMedium)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.airstrikeSoft:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.airstrikeSoft)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.ammoBox:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.ammoBox)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.armorkit:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.armorkit)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.flashGrenade:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.flashGrenade)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.handGrenade:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.handGrenade)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.medkit:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.medkit)].AddSupport((int)db.rewardValue);
                        break;
                    case SupportType.rpg:
                        supportPreferences.Supports[supportPreferences.GetSupportIndex(SupportType.rpg)].AddSupport((int)db.rewardValue);
                        break;
                    default:
                        break;
                }
            }
        }
        // Advances the streak and stores the claim time in seconds for CheckDailyBonus to compare.
        // Clearing progressReseted lets the next-day branch reset progress once.
        dailyBonus.currentDay=dailyBonus.currentDay + 1;
        dailyBonus.isAvailableToday = false;
        dailyBonus.progressReseted = false;
        dailyBonus.lastDayTaken = (int)(((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1).ToLocalTime())).TotalSeconds);
        return rewards;
    }

    /// <summary>
    /// Returns the stored multiplier for the buff type, or 1 for any other type; AddOM and AddXP
    /// multiply by it.
    /// </summary>
    public float GetDailyBonusBuffValue(BonusBuff buff)
    {
        switch (buff)
        {
            case BonusBuff.bucks:
                 return dailyBonus.lastBBValue != 1.0f ? dailyBonus.lastBBValue : 1.0f;
            case BonusBuff.om:
                return dailyBonus.lastOMValue != 1.0f ? dailyBonus.lastOMValue : 1.0f;
            case BonusBuff.xp:
                return dailyBonus.lastXPValue != 1.0f ? dailyBonus.lastXPValue : 1.0f;
            default:
                return 1.0f;
        }
    }

    /// <summary>
    /// Raises the price by one per call, up to a ceiling of 20.
    /// </summary>
    public void IncreaseLastChancePrice()
    {
        if (lastChancePrice < 20)
        {
            lastChancePrice++;
        }
    }
}
