/*
 * Moves one spawned scarecrow enemy between the start and end poses of its spawn, pausing at each
 * end, and retires it when its loops run out or enough main parts are destroyed. Init copies both
 * poses from the spawn and must run before Update. Update eases the transform with MoveTowards and
 * RotateTowards, but only after the time in currentTime, which GenerateWaitTime resets on each
 * arrival. Each movement step also nudges the living parts through AddPartsForce. A second branch
 * takes a dying or finished enemy to the target, back to the start, and into Die.
 */
using UnityEngine;

public class EnemyScarecrow : BasicEnemyBehaviour {

	public Material normalMaterial;
	public Material brokenMaterial;
	public Material deathMaterial;

	// line spawn things
	public float moveSpeed;
	public float rotateSpeed;
	public float positionWaitTimeMin = 2.0f;
	public float positionWaitTimeMax = 4.0f;
	public int loopCount = 3;
	public EnemyPart[] myParts;
	private Vector3 startPosition;
	private Vector3 targetPosition;
	private Quaternion startRotation;
	private Quaternion targetRotation;
	private bool isGoingToTarget;
	private float currentTime;
	private bool isDying = false;
	private int mainPartsDeadCount = 0;
	private int currentLoop = 0;
	private Vector3 lastPosition;

	[HideInInspector] public NGuiEnemyScore nGuiEnemyScore;

	public override void Init(BasicSpawn spawn)
	{
		MySpawn = spawn;
		startPosition = MySpawn.GetSpawnPosition();
		startRotation = MySpawn.GetSpawnRotation();
		targetPosition = MySpawn.GetSpawnEndPosition();
		targetRotation = MySpawn.GetSpawnEndRotation();
		isGoingToTarget = true;
		lastPosition = startPosition;

		if (!MySpawn.isLoopable)
			loopCount = 1;

		nGuiEnemyScore = new NGuiEnemyScore();
		nGuiEnemyScore.Init(transform, new Vector3(0,2.35f,0));
	}

	void Start ()
	{
		myTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameManager != null && !gameManager.IsPaused)
		{
			// if it is on line (spawn A and B)
			if (MySpawn != null && !isDying && currentLoop<loopCount)
			{
				if(isGoingToTarget)
				{
					// if can go to its destination
					if(currentTime<Time.time)
					{
						myTransform.position = Vector3.MoveTowards(myTransform.position ,targetPosition, moveSpeed*Time.deltaTime);
						myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation ,targetRotation, rotateSpeed*Time.deltaTime);

						// parts move by it
						AddPartsForce(lastPosition - myTransform.position);

						if(myTransform.position==targetPosition && myTransform.rotation==targetRotation)
						{
							nGuiEnemyScore.Show();
							isGoingToTarget = false;
							GenerateWaitTime();
						}
					}
				}
				else
				{
					// if can go to its start position
					if(currentTime<Time.time)
					{
						nGuiEnemyScore.Hide();
						// A non-loopable spawn does not return here. It only sets the dying flag,
						// and the dying branch then still brings the enemy back to the start
						// before calling Die.
						if(MySpawn.isLoopable)
						{
							myTransform.position = Vector3.MoveTowards(myTransform.position ,startPosition, moveSpeed*Time.deltaTime);
							myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation ,startRotation, rotateSpeed*Time.deltaTime);

							// parts move by it
							AddPartsForce(lastPosition - myTransform.position);

							if(myTransform.position==startPosition && myTransform.rotation==startRotation)
							{
								isGoingToTarget = true;
								GenerateWaitTime(true);
								// A loop is counted only on the return to the start. When
								// currentLoop reaches loopCount the enemy is at the start heading
								// for the target, so the dying branch makes one more trip out and
								// back before Die.
								currentLoop++;
							}
						}
						else
						{
							isDying = true;
						}
					}
				}

				CheckParts();
			}
			else
			{
				// its on box line(bottom spawn)
				if(isGoingToTarget)
				{
					// if can go to its destination
					if(currentTime<Time.time)
					{
						myTransform.position = Vector3.MoveTowards(myTransform.position ,targetPosition, moveSpeed*Time.deltaTime);
						myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation ,targetRotation, rotateSpeed*Time.deltaTime);
						
						// parts move by it
						AddPartsForce(lastPosition - myTransform.position);
						
						if(myTransform.position==targetPosition && myTransform.rotation==targetRotation)
						{
							nGuiEnemyScore.Show();
							isGoingToTarget = false;
							GenerateWaitTime();
						}
					}
				}
				else
				{
					// if can go to its start position
					if(currentTime<Time.time)
					{
						nGuiEnemyScore.Hide();
						myTransform.position = Vector3.MoveTowards(myTransform.position ,startPosition, moveSpeed*Time.deltaTime);
						myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation ,startRotation, rotateSpeed*Time.deltaTime);

						// parts move by it
						AddPartsForce(lastPosition - myTransform.position);

						if(myTransform.position==startPosition && myTransform.rotation==startRotation)
						{
							Die();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Pushes each living part opposite to the body's movement since the last call, scaled to
	/// length 0.1. The push is zero when the body did not move, because Unity normalizes near-zero
	/// vectors to zero. It then records the current position for the next call.
	/// </summary>
	private void AddPartsForce(Vector3 force)
	{
		for (int i = 0; i < myParts.Length; i++) 
		{
			if(myParts[i] != null && !myParts[i].IsDying)
			{
				myParts[i].AddMoveForce(force.normalized * 0.1f);
			}
		}

		lastPosition = myTransform.position;
	}

	/// <summary>
	/// Schedules the next move as a random wait between positionWaitTimeMin and
	/// positionWaitTimeMax, quartered when shortWait is set, plus the game manager's added time.
	/// Example: a roll of 3 with shortWait and added time 1 gives Time.time + 0.75 + 1.
	/// </summary>
	private void GenerateWaitTime(bool shortWait = false)
	{
		// add more time for flexing off arrow even miss
		float addedTime = gameManager.GetAddedTime();
		currentTime = Time.time + Random.Range(positionWaitTimeMin, positionWaitTimeMax)* (shortWait ? 0.25f : 1.0f) + addedTime;
	}

	/// <summary>
	/// Sets the dying flag once the count from IncreaseDeadMainPart reaches mainPartCount. Update's
	/// dying branch does the rest.
	/// </summary>
	private void CheckParts()
	{
		// check state
		if(mainPartsDeadCount>=mainPartCount)
		{
			isDying = true;
		}
	}

	/// <summary>
	/// Frees the spawn for reuse, marks every remaining part as dying, reports this enemy to the
	/// game manager, and releases the score label.
	/// </summary>
	private void Die()
	{
		MySpawn.IsOccupied = false;

		for (int i = 0; i < myParts.Length; i++) 
		{
			if(myParts[i] != null )
			{
				myParts[i].IsDying = true;
			}
		}
		
		gameManager.EnemyDied(this);
		nGuiEnemyScore.Release();
	}

	public override void IncreaseDeadMainPart ()
	{
		mainPartsDeadCount++;
	}

	public override int GetDeadMainPartCount()
	{
		return mainPartsDeadCount;
	}
}
