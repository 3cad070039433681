using UnityEngine;

/// <summary>
/// The player's own component, on the object tagged "Player".
/// </summary>
public class PlayerBehaviour : MonoBehaviour {

	/// <summary>
	/// Set on the player of a machine-gun nest level, where only the mounted gun is used.
	/// </summary>
	public bool onlyMg;

	public bool OnlyMg {
		get { return onlyMg; }
	}

	/// <summary>
	/// The PlayerEffectsManager on the player or one of its children.
	/// </summary>
	public PlayerEffectsManager PlayerEffectsManager {
		get { return GetComponentInChildren<PlayerEffectsManager>(); }
	}
}
