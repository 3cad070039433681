/*
 * Spawns a randomly chosen lightning prefab as a child of this object each time a random interval
 * runs out, but only once the initial delay has elapsed and only while the GameMaster is not
 * paused.
 */
using UnityEngine;

// parent for lightning (effects and sounds) including flash and rumble

public class LightningManager : MonoBehaviour 
{
	public Transform[] lightningPrefabs;

	public float minDelay = 5.0f;			// min/max delay
	public float maxDelay = 5.0f;

	public float delay;						// initial delay

	float nextTime;							// timegating
	
	Transform myTransform;					// shortcut to own transform

	GameMaster gameMaster;					// cached GameMaster
	
	void Start()
	{
		gameMaster = GameObject.FindGameObjectWithTag( "GameMaster" ).GetComponent< GameMaster >();
	
		myTransform = transform;
		
		// With no prefabs, Update would index an empty array, so the component turns itself off
		// instead.
		if( lightningPrefabs == null || lightningPrefabs.Length == 0 )
			enabled = false;
		
		nextTime = Time.time + Random.Range( minDelay, maxDelay );
	}
	
	void Update()
	{
		if( !gameMaster.IsPaused )
		{
			if( delay <= 0.0f && nextTime < Time.time )
			{
				nextTime = Time.time + Random.Range( minDelay, maxDelay );
				Transform lightning = Instantiate( lightningPrefabs[Random.Range( 0, lightningPrefabs.Length )], Vector3.zero, Quaternion.identity ) as Transform;
				lightning.parent = myTransform;
			}

			if( delay > 0.0f )
				delay -= Time.deltaTime;
		}
	}
}
