using UnityEngine;

/// <summary>
/// The score label over an enemy, shown while the enemy waits at its end pose. Released with the enemy.
/// </summary>
public class NGuiEnemyScore {

	private Transform target;

	public bool IsShowing { get; private set; }

	public void Init(Transform t, Vector3 offset) {
		target = t;
		IsShowing = false;
	}

	/// <summary>
	/// A released label stays hidden.
	/// </summary>
	public void Show() {
		IsShowing = target != null;
	}

	public void Hide() {
		IsShowing = false;
	}

	public void Release() {
		IsShowing = false;
		target = null;
	}
}
