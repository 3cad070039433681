/*
 * Drone enemy that, once Init links it to a spawn, moves forward each frame and slerps its heading
 * toward the current waypoint of the spawn's path, looping back when it passes the last one.
 */
using UnityEngine;

public class EnemyDrone : BasicEnemyBehaviour {

	public Material normalMaterial;
	public Material deathMaterial;

	public float moveSpeed;
	public float rotateSpeed;

	public EnemyPartAttributes myAttributes;

	private Vector3 targetPosition;
	private Quaternion targetRotation;
	/// <summary>
	/// Starts at 1 and wraps to 1, so path point 0 is never a steering target.
	/// </summary>
	private int nextPath = 1;

	private bool isDying;

	private int targetPath;
	private float progress;

	public override void Init(BasicSpawn spawn)
	{
		MySpawn = spawn;
		targetPosition = MySpawn.GetSpawnEndPosition();
		targetRotation = MySpawn.GetSpawnEndRotation();
	}

	void Start()
	{
		myTransform = transform;
	}

	void Update()
	{
		if(gameManager != null && !gameManager.IsPaused && MySpawn != null && !isDying)
		{
			if(nextPath >= MySpawn.GetPath().Length)
			{
				nextPath = 1;
			}

			myTransform.position = myTransform.position + myTransform.forward * Time.deltaTime * moveSpeed;
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(MySpawn.GetPath()[nextPath].position - myTransform.position), Time.deltaTime * rotateSpeed);
			// Within 3 units the drone moves on to the next waypoint; on a 4-point path it visits
			// 1, 2, 3, then wraps to 1.
			if(Vector3.Distance(myTransform.position, MySpawn.GetPath()[nextPath].position) < 3)
			{
				targetPath = nextPath;
				nextPath++;
			}
		}
	}


	private void Die()
	{
		// Frees the spawn for another enemy before telling GameManager.
		MySpawn.IsOccupied = false;
		gameManager.EnemyDied(this);
	}

	public override void IncreaseDeadMainPart()
	{
//		no main part	
	}

	public override int GetDeadMainPartCount()
	{
		return 0;
	}
}
