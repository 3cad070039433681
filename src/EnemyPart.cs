using UnityEngine;

/// <summary>
/// A loose part of an enemy that sways with the body's movement: each push adds speed, a spring pulls
/// it back to its rest place. A dying part no longer sways.
/// </summary>
public class EnemyPart : MonoBehaviour {

	private const float STIFFNESS = 40.0f;
	private const float DAMPING = 6.0f;

	private Transform myTransform;
	private Vector3 restPosition;
	private Vector3 sway;
	private Vector3 velocity;

	public bool IsDying { get; set; }

	private void Awake() {
		myTransform = transform;
		restPosition = myTransform.localPosition;
	}

	public void AddMoveForce(Vector3 f) {
		velocity += f;
	}

	private void Update() {
		if (IsDying)
			return;

		velocity += (-sway * STIFFNESS - velocity * DAMPING) * Time.deltaTime;
		sway += velocity * Time.deltaTime;
		myTransform.localPosition = restPosition + sway;
	}
}
