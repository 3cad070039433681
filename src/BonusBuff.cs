/// <summary>
/// What a daily buff reward multiplies.
/// </summary>
[System.Serializable]
public enum BonusBuff {
	bucks,
	om,
	xp
}
