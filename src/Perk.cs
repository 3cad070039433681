using UnityEngine;

/// <summary>
/// A perk the player upgrades level by level; a component beside PerkPreferences. Subclasses read
/// their multiplier from levelMultipliers at currentLevel.
/// </summary>
public class Perk : MonoBehaviour {

	/// <summary>
	/// Shop state of a perk, saved in SL_Perk.
	/// </summary>
	public enum State {
		locked,
		unlocked,
		delivering,
		bought
	}

	public PerkType type;
	public int currentLevel;

	/// <summary>
	/// Multiplier per level; level 0 is the perk not upgraded yet.
	/// </summary>
	public float[] levelMultipliers = { 1f };

	/// <summary>
	/// The multiplier of currentLevel; levels past the table keep the last one.
	/// </summary>
	protected float LevelMultiplier {
		get { return levelMultipliers[Mathf.Clamp(currentLevel, 0, levelMultipliers.Length - 1)]; }
	}
}
