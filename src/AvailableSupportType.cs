/// <summary>
/// One bit per SupportType (bit = 1 &lt;&lt; SupportType value), so a level can allow any set of
/// supports; all has every bit.
/// </summary>
[System.Flags]
public enum AvailableSupportType {
	adrenaline = 1,
	ammoBox = 2,
	armorkit = 4,
	medkit = 8,
	flashGrenade = 16,
	handGrenade = 32,
	airstrikeSoft = 64,
	airstrikeMedium = 128,
	airstrikeHard = 256,
	rpg = 512,
	all = 1023
}
