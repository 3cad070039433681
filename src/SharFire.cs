/*
 * Fires alternately from the left and right turret at myTarget whenever a 0.025-second cooldown
 * has passed, checked every frame. Each shot rolls for accuracy, adds a random spread to the aim,
 * raycasts against a fixed set of layers, and starts a bullet trail to the hit point or, on a
 * miss, to the target.
 */
using UnityEngine;

public class SharFire : MonoBehaviour 
{	
	public Transform leftTurret;
	public Transform rightTurret;
	
	public Transform myTarget;
	
	private MuzzleFlash leftTurretMuzzle;
	private MuzzleFlash rightTurretMuzzle;
		
	private EnemyAttributes attributes;
	
	private bool shootLeft;
	
	private float shootingTimer;
	
	private BulletTrail bulletTrail;
	
	void Awake()
	{
		attributes = GetComponent<EnemyAttributes>();
		bulletTrail = GetComponent<BulletTrail>();
	}
	
	void Start () 
	{
		leftTurretMuzzle = leftTurret.GetComponentInChildren<MuzzleFlash>();
		rightTurretMuzzle = rightTurret.GetComponentInChildren<MuzzleFlash>();
	}
	
	void Update()
	{
		Fire();
	}
	
	public void Fire()
	{
		if ( shootingTimer < Time.time )
		{
			shootingTimer = Time.time + 0.025f;
			shootLeft = !shootLeft;
			
			ManageHits(shootLeft);				
		}
	}
	
	private void ManageHits(bool left)
	{
		bool accurate = false;
	
		int accuratePoints = Random.Range(0,100);
		
		// Random.Range with ints excludes the upper bound, so with inaccuracy 30 the roll passes
		// 69 times in 100, and the coin flip halves that to about 34.5% accurate shots.
		if (accuratePoints > attributes.inaccuracy)
		{
			if (Random.Range(0,2) == 1)
				accurate = true;
		}
		
		Transform turret;
		
		Vector3 inaccuracy = Random.insideUnitSphere * (accurate ? 0.8f : 5.5f);
		
		if (left)
		{
			turret = leftTurret;
			// The spread's world z is forced negative for the left turret and positive for the
			// right.
			inaccuracy.z = -Mathf.Abs (inaccuracy.z);
			leftTurretMuzzle.MuzzleOn();
		}
		else
		{
			turret = rightTurret;
			rightTurretMuzzle.MuzzleOn();
			inaccuracy.z = Mathf.Abs (inaccuracy.z);
		}
		
		RaycastHit hit;
			
		Vector3 forward = myTarget.position - turret.position + inaccuracy;
		
		int mask = 1 << 0 | 1 << 10 | 1 << 16 | 1 << 21 | 1 << 28;
		
		forward.Normalize();
		if (Physics.Raycast(turret.position, forward, out hit, 2000.0f, mask))	
		{
			if (bulletTrail != null)
				bulletTrail.InitTrail(hit.point, turret, hit, 0f,0, 0f,0f,false);
		}
		else
		{
			if (bulletTrail != null)
				bulletTrail.InitTrail(myTarget.position, turret, 0f,0, 0f,0f,false);
		}
	}
}
