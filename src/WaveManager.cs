/*
 * Spawns randomly chosen enemy prefabs at free, matching spawn points while the game runs. Update
 * calls GenerateEnemy whenever generateTimer has passed. A spawn succeeds only when three things
 * hold: the active cap allows it, the chosen enemy's category timeout has passed, and
 * GetAvailableSpawn finds a point. On success it marks the point occupied, initialises the enemy
 * with it, and pushes back both timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour {

	public Transform[] enemies;
	public Transform spawnParent;
	public float delayPerEnemy = 2.0f;
	public int maxActiveEnemies = 5;

	BasicSpawn[] spawnPool;
	List<BasicEnemyBehaviour> activeEnemies = new List<BasicEnemyBehaviour>();
	GameManager gameManager;
	float generateTimer;
	/// <summary>
	/// One timeout per EnemyCategory, all starting at 0, so every category may spawn at once.
	/// </summary>
	float[] spawnTimeouts = new float[(int)EnemyCategory.count];

	void Start()
	{
		GameObject gameMaster = GameObject.FindGameObjectWithTag("GameMaster");
		if(gameMaster)
			gameManager = gameMaster.GetComponent<GameManager>();

		spawnPool = spawnParent.GetComponentsInChildren<BasicSpawn>();
	}
	
	void Update () 
	{
		// can generate enemy
		if(gameManager!=null && gameManager.IsGame && generateTimer<Time.time)
		{
			GenerateEnemy();
		}
	}

	void GenerateEnemy()
	{
		// add enemy
		if(activeEnemies.Count < maxActiveEnemies)
		{
			int randomEnemy = Random.Range(0, enemies.Length);
			BasicEnemyBehaviour basicEnemyBeh = enemies[randomEnemy].GetComponent<BasicEnemyBehaviour>();
			
			// if enemy cattegory waittime finished
			if(spawnTimeouts[(int)basicEnemyBeh.category]<Time.time)
			{
				BasicSpawn availableSpawn = GetAvailableSpawn(basicEnemyBeh.myType);
				if(availableSpawn!=null)
				{
					availableSpawn.IsOccupied = true;
					Transform enemy = Instantiate(enemies[randomEnemy], availableSpawn.GetSpawnPosition(), availableSpawn.GetSpawnRotation()) as Transform;
					BasicEnemyBehaviour beh = enemy.GetComponent<BasicEnemyBehaviour>();
					beh.Init(availableSpawn);
					
					// set timeout
					spawnTimeouts[(int)basicEnemyBeh.category] = Time.time + Random.Range(basicEnemyBeh.spawnTimeoutMin, basicEnemyBeh.spawnTimeoutMax);
					
					activeEnemies.Add(beh);
					// The timer advances only on success. A blocked attempt retries next frame
					// with a new random prefab.
					generateTimer = Time.time + delayPerEnemy;
				}
			}
		}
	}

	BasicSpawn GetAvailableSpawn(EnemyTypes availableType)
	{
		// try for 20 times that random choose
		int safe = 0;
		// The post-increment test allows exactly 20 random picks. An empty pool skips both
		// searches and returns null.
		while(spawnPool.Length > 0 && safe++<20)
		{
			int choose = Random.Range(0, spawnPool.Length);
			
			// if is free and suitible
			if(!spawnPool[choose].IsOccupied && 
			   spawnPool[choose].availableType == availableType)
			{
				return spawnPool[choose];
			}
		}

		// if random choose couldnt find anything, then check every thing
		foreach(BasicSpawn spawn in spawnPool)
		{
			// if is free and suitible
			if(!spawn.IsOccupied && 
			   spawn.availableType == availableType)
			{
				return spawn;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made through it affect the
	/// maxActiveEnemies check.
	/// </summary>
	public List<BasicEnemyBehaviour> ActiveEnemies
	{
		get
		{
			return activeEnemies;
		}
	}
}
