using UnityEngine;

/// <summary>
/// An enemy shooter's settings.
/// </summary>
public class EnemyAttributes : MonoBehaviour {

	/// <summary>
	/// 0 to 100: a shot is accurate only when a roll of 0-99 beats this (and a coin flip).
	/// </summary>
	public float inaccuracy = 40.0f;
}
