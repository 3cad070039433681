/// <summary>
/// Game-wide enums with no behaviour of their own. CoverEndMove, EnemyFireMode, RunType,
/// SoldierType, SupportBoxType and WeaponCategory give each member a distinct power of two, so
/// members can be OR-ed into one int mask and tested with AND. The rest count up from 0 or from an
/// explicit start. Some end with a sentinel (levelsCount, PerksCount, Count, Length, count) whose
/// value is one past the last real member, usable as an array size or loop bound. EquipState,
/// RewardType and SupportType appear as fields in the serializable structs, so their numbers are
/// what stored data holds.
/// </summary>
public enum CoverDifficulty
{
	coverEasy,
	coverMedium,
	coverHard
}

/// <summary>
/// Powers of two from stopNow = 1 to slide = 128, so stop0 | roll = 66 holds both moves.
/// </summary>
public enum CoverEndMove
{
	stopNow = 1,
	stop0 = 2,
	stop1 = 4,
	stop2 = 8,
	stopGun1 = 16,
	stopGun2 = 32,
	roll = 64,
	slide = 128
}

public enum CoverType
{
	low,
	high,
	none
}

public enum CrosshairType
{
	diagonal,
	cross,
	dot
}

public enum Currency
{
	bucks,
	om
}

public enum Difficulty
{
	easy,
	medium,
	hard
}

public enum EnemyCategory
{
	regular,
	bonus,
	count
}

/// <summary>
/// Values are bit flags, not shot counts: burst3 is 4 and auto is 256, so one | burst3 = 5 allows
/// both modes.
/// </summary>
[System.Serializable]
public enum EnemyFireMode
{
	one = 1,
	burst2 = 2,
	burst3 = 4,
	burst4 = 8,
	burst5 = 16,
	burst6 = 32,
	burst7 = 64,
	burst8 = 128,
	auto = 256
}

public enum EnemyIcon
{
	basic,
	grenadier,
	flasher,
	sniper,
	mech
}

/// <summary>
/// level_N has the value N - 1 (level_1 = 0, level_30 = 29), and levelsCount = 30.
/// </summary>
public enum EnemyLevels
{
	level_1,
	level_2,
	level_3,
	level_4,
	level_5,
	level_6,
	level_7,
	level_8,
	level_9,
	level_10,
	level_11,
	level_12,
	level_13,
	level_14,
	level_15,
	level_16,
	level_17,
	level_18,
	level_19,
	level_20,
	level_21,
	level_22,
	level_23,
	level_24,
	level_25,
	level_26,
	level_27,
	level_28,
	level_29,
	level_30,
	levelsCount
}

public enum EnemyType
{
	soldier,
	bishop,
	smoker,
	shark,
	dropship,
	humvee,
	buggy,
	t320d,
	bishopA2,
	pyro,
	gunner,
	tank,
	turret
}

public enum EnemyTypes
{
	ground,
	flying,
	count
}

/// <summary>
/// SL_Armor stores this as a field, so reordering or renumbering members changes what
/// already-stored values map to.
/// </summary>
[System.Serializable]
public enum EquipState
{
	locked,
	earlyAccess,
	unlocked,
	bought,
	delivering,
	delivered,
	equipped
}

public enum ExplosionType
{
	grenade,
	flashBang,
	airstrike,
	rocket,
	pyro
}

public enum GameType
{
	Tutorial,
	Waves,
	Survival,
	TimeAttack,
	Battlefield,
	MGNest,
	SneakPeak,
	TryWeapon,
	ReverseTimeAttack,
	Count
}

public enum GrenadeType
{
	grenade,
	flashBang
}

public enum GunPackType
{
	None,
	NavySeal,
	Modern,
	NewHero,
	USArmy,
	Heavy
}

public enum HideSide
{
	right,
	left
}

public enum HideType
{
	normal,
	low
}

public enum IdleState
{
	idle0,
	idle1
}

public enum ImpactType
{
	cloth,
	ground,
	metal,
	brick,
	stone,
	wood,
	water,
	blood
}

/// <summary>
/// none is -1, outside the 0-based range; Count is 52, the number of members from FinishLevel (0)
/// to KillEnemiesWithSpeficitGun (51).
/// </summary>
public enum MissionType
{
	none = -1,
	FinishLevel,
	LevelTime,
	Accuracy,
	AmmoSpent,
	UseGrenadeSupport,
	UseFlashSupport,
	UseEMPSupport,
	UseMedkitSupport,
	UseArmorSupport,
	UseAdrenalineSupport,
	UseHeliSupport,
	UseJetStirkeSupport,
	UseHellFireSupport,
	KillDrones,
	NotKillDrone,
	KillCombo,
	MoreKillCombos,
	Headshots,
	FindBonusItem,
	LevelTimeMore,
	Armor,
	UseMoreGuns,
	Aim,
	Reload,
	KillTheDrone,
	WithoutWeaponType,
	UpgradedArmor,
	LevelRank,
	Perk,
	WeaponCategory,
	AllSupportsUsed,
	BucksPerLevel,
	FindAllBonuses,
	LevelKills,
	Cover,
	Achievement,
	Revive,
	Thrower,
	DestroyGasCan,
	KillEnemiesWithGasCan,
	KillEnemiesWithGrenade,
	KillEnemiesWithNuke,
	UseLessAims,
	UseLessReloadings,
	DontUseLastSave,
	DontUseSupport,
	InteractivePointLessThan,
	SelectCoverDifficulty,
	UseOnlyPrimaryWeapon,
	DontUseAnySupport,
	KillEnemiesWithWeaponCategory,
	KillEnemiesWithSpeficitGun,
	Count
}

public enum NavTarget
{
	none,
	player,
	navAgent
}

public enum PerkType
{
	MoreDrones,
	FireRate,
	Accuracy,
	Reloading,
	Adrenaline,
	AntiFlash,
	Medkit,
	Explosive,
	IncreaseSlotCapacity,
	AddItemSlot,
	AddGunSlot,
	UnlockAdrenaline,
	UnlockJetStrike,
	UnlockHellfire,
	PerksCount
}

public enum PlayerEndMove
{
	stop0,
	stop1,
	stop2
}

public enum PurchaseItemType
{
	Item,
	Pack,
	Map,
	Unsigned
}

/// <summary>
/// Numbering starts at 6, so simple = 6 and epic = 9; subtracting 6 gives 0 to 3.
/// </summary>
public enum QualityType
{
	simple = 6,
	good,
	fantastic,
	epic
}

[System.Serializable]
public enum RewardType
{
	bucks,
	om,
	xp,
	support,
	buff
}

public enum RunType
{
	regular = 1,
	regularWeapon = 2,
	regularAim = 4,
	crouchWeapon = 8,
	crouchAim = 16
}

public enum ShadowState
{
	none,
	blob,
	planar,
	/// <summary>
	/// The @ prefix lets the keyword-like word serve as the member name, which is still dynamic.
	/// </summary>
	@dynamic
}

public enum ShellType
{
	shortShell,
	longShell,
	shotgunShell,
	plasmaShell,
	grenadeShell
}

/// <summary>
/// Each of the 21 members is its own bit, from 1 up to other = 1048576 (2^20), so all fit in one
/// int mask, e.g. wolf_MK1 | sniper_MK1 = 32769.
/// </summary>
public enum SoldierType
{
	wolf_MK1 = 1,
	wolf_MK2 = 2,
	wolf_MK3 = 4,
	wolf_MK4 = 8,
	wolf_MK5 = 16,
	wardog_MK1 = 32,
	wardog_MK2 = 64,
	wardog_MK3 = 128,
	wardog_MK4 = 256,
	wardog_MK5 = 512,
	beast_MK1 = 1024,
	beast_MK2 = 2048,
	beast_MK3 = 4096,
	beast_MK4 = 8192,
	beast_MK5 = 16384,
	sniper_MK1 = 32768,
	sniper_MK2 = 65536,
	sniper_MK3 = 131072,
	sniper_MK4 = 262144,
	sniper_MK5 = 524288,
	other = 1048576
}

public enum SpawnTypes
{
	stationary,
	moving
}

public enum StaticSpawnTypes
{
	up,
	left,
	right,
	none
}

public enum SupportBoxType
{
	accuracy = 1,
	airstrike = 2,
	ammo = 4,
	armor = 8,
	damage = 16,
	fireRate = 32,
	health = 64,
	regen = 128,
	reload = 256,
	score = 512,
	daily = 1024,
	nuke = 2048
}

[System.Serializable]
public enum SupportType
{
	adrenaline,
	ammoBox,
	armorkit,
	medkit,
	flashGrenade,
	handGrenade,
	airstrikeSoft,
	airstrikeMedium,
	airstrikeHard,
	rpg,
	all
}

public enum TapjoyDisplayAdSize
{
	/// <summary>
	/// Each member carries its size as a DescriptionAttribute string, readable through reflection.
	/// </summary>
	[System.ComponentModel.Description("320x50")]
	SIZE_320X50,
	[System.ComponentModel.Description("640x100")]
	SIZE_640X100,
	[System.ComponentModel.Description("768x90")]
	SIZE_768X90
}

public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	VIDEO_AD
}

public enum TextureCategory
{
	shop,
	game,
	other
}

public enum TextureSubCategory
{
	weapon,
	armor,
	other,
	mainmenu,
	enemy
}

/// <summary>
/// none is -1; the other members match WeaponFireMode in order and value (one = 0, auto = 5), so a
/// cast keeps the name for each member except none.
/// </summary>
public enum TriggerSystem
{
	none = -1,
	one,
	burst2,
	burst3,
	burst4,
	burst5,
	auto
}

[System.Serializable]
public enum TutorialState
{
	introTutorial,
	moveTutorial,
	_1_fireTutorial,
	reloadTutorial,
	aimTutorial,
	_2_changeWeaponTutorial,
	_3_droneTutorial,
	cinematicTutorial,
	_4_chooseTutorial,
	_5_healthTutorial,
	smallAirStrikeTutorial,
	heavyAirStrikeTutorial,
	done
}

public enum VisibilityState
{
	visible,
	invisible
}

/// <summary>
/// none has its own bit, 128, not 0, so a zero mask matches no member and none can be combined with
/// others.
/// </summary>
public enum WeaponCategory
{
	pistol = 1,
	smg = 2,
	shotgun = 4,
	assault = 8,
	sniper = 16,
	rocket = 32,
	grenade = 64,
	none = 128
}

public enum WeaponFireMode
{
	one,
	burst2,
	burst3,
	burst4,
	burst5,
	auto
}

public enum WeaponHolder
{
	back,
	leg
}

/// <summary>
/// all is -1, below the weapons, which run from AA12 = 0 to MGNest = 30.
/// </summary>
[System.Serializable]
public enum WeaponID
{
	all = -1,
	AA12,
	AK47,
	AS50,
	DesertEagle,
	FNF2000,
	G36C,
	GUS1,
	KrissVector,
	M4A1,
	M32,
	M249,
	Magnum445,
	MK14,
	MK23,
	MN79,
	P90,
	PGSmg,
	Scar,
	ACR,
	Barrett98b,
	MP5,
	UZI,
	GUSR,
	KSG12,
	SPAS12,
	UMP45,
	SG552,
	L85A2,
	PDR,
	AK47Classic,
	MGNest
}

public enum WeaponParent
{
	hand,
	back,
	leg
}

public enum WeaponSlotType
{
	primary,
	secondary
}

public enum WeaponType
{
	oneHand,
	twoHand,
	threeHand
}

/// <summary>
/// Length = 14 counts the categories barrel (0) through trigger (13).
/// </summary>
public enum WeaponUpgradeCategory
{
	barrel,
	body,
	camo,
	grip,
	magazine,
	muzzle,
	rail,
	scope,
	side,
	sticker1,
	sticker2,
	sticker3,
	stock,
	trigger,
	Length
}
