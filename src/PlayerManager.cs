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

	private bool isBurst;
	private float nextShotTime;

	/// <summary>
	/// The player starts the level not aiming, so the main camera's FpsCamera starts at the normal view.
	/// </summary>
	private void Start() {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FpsCamera>().CameraFOVTarget = CameraFOVs.normal;
	}

	/// <summary>
	/// Shoots the weapon equipped in slot 0, fireRate shots a second: a burst starts with a shot once the
	/// last burst's next shot is due.
	/// </summary>
	public void PrimaryFire() {
		WeaponInfo weapon = null;
		foreach (WeaponState ws in GameObject.FindGameObjectWithTag("GameSettings").GetComponent<WeaponPreferences>().settings) {
			if (ws.slot == 0) weapon = ws.GetInfo();
		}
		if (!isBurst)
			nextShotTime = Mathf.Max(nextShotTime, Time.time);
		isBurst = true;
		for (; nextShotTime <= Time.time; nextShotTime += 1f / weapon.fireRate)
			Shoot(weapon);
	}

	public void SetFingerUp() {
		isBurst = false;
	}

	/// <summary>
	/// Kicks the view and sends the shot from the main camera through the screen centre: a hit enemy part
	/// is pushed along it and loses health, and is dying once it has none; a drone without health dies.
	/// </summary>
	private void Shoot(WeaponInfo weapon) {
		GetComponentInChildren<CameraManager>().SetRecoil(weapon.recoil, 1f / weapon.fireRate);
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if (!Physics.Raycast(view.position, view.forward, out hit))
			return;

		EnemyPart part = hit.transform.GetComponent<EnemyPart>();
		EnemyDrone drone = hit.transform.GetComponent<EnemyDrone>();
		if (part != null && !part.IsDying) {
			part.AddMoveForce(view.forward * weapon.push);
			if (UseUpHealth(part.GetComponent<EnemyPartAttributes>(), weapon.damage)) {
				part.IsDying = true;
				part.transform.root.GetComponent<BasicEnemyBehaviour>().IncreaseDeadMainPart();
			}
		}
		else if (drone != null && UseUpHealth(drone.myAttributes, weapon.damage)) {
			drone.gameObject.SendMessage("Die");
		}
	}

	/// <summary>
	/// Takes the damage off the health; true only for the hit that uses it up.
	/// </summary>
	private static bool UseUpHealth(EnemyPartAttributes attributes, float damage) {
		bool had = attributes.health > 0f;
		attributes.health -= damage;
		return had && attributes.health <= 0f;
	}
}
