using UnityEngine;

/// <summary>
/// The score label over an enemy: it stands at the enemy's position plus an offset and is shown while
/// the enemy waits at its end pose. Released with the enemy.
/// </summary>
public class NGuiEnemyScore {

	private Transform target;
	private Vector3 offset;

	public bool IsShowing { get; private set; }

	/// <summary>
	/// World position of the label, following the enemy.
	/// </summary>
	public Vector3 Position {
		get { return target.position + offset; }
	}

	public void Init(Transform t, Vector3 offset) {
		target = t;
		this.offset = offset;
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
