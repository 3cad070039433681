using UnityEngine;

/// <summary>
/// The player's trigger hand, on the object tagged "Player". The camera control calls PrimaryFire on
/// every frame the fire finger is down and SetFingerUp once when it is lifted.
/// </summary>
public class PlayerManager : MonoBehaviour {

	/// <summary>
	/// Set while the player looks through the sights.
	/// </summary>
	public bool IsAiming { get; set; }

	/// <summary>
	/// True from the first PrimaryFire until the finger is lifted.
	/// </summary>
	public bool IsFiring { get; private set; }

	/// <summary>
	/// Holding the trigger counts as one pull; the next pull needs the finger lifted first.
	/// </summary>
	public int TriggerPulls { get; private set; }

	/// <summary>
	/// The player starts the level not aiming, so the main camera's FpsCamera starts at the normal view.
	/// </summary>
	private void Start() {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FpsCamera>().CameraFOVTarget = CameraFOVs.normal;
	}

	public void PrimaryFire() {
		if (!IsFiring)
			TriggerPulls++;
		IsFiring = true;
	}

	public void SetFingerUp() {
		IsFiring = false;
	}
}
