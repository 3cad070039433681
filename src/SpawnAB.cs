/*
 * A spawn point that reports the poses of the start and end transforms, so an enemy travels
 * between the two. It always reports a moving spawn type with no static type. Both transforms must
 * be assigned, because the getters use them without checks.
 */
using UnityEngine;

public class SpawnAB : BasicSpawn {

	public Transform startPosition;
	public Transform endPosition;

	StaticSpawnTypes staticSpawnType = StaticSpawnTypes.none;
	SpawnTypes spawnType = SpawnTypes.moving;

	public override Vector3 GetSpawnPosition ()
	{
		return startPosition.position;
	}

	public override Quaternion GetSpawnRotation ()
	{
		return startPosition.rotation;
	}
	
	public override Vector3 GetSpawnEndPosition ()
	{
		return endPosition.position;
	}
	
	public override Quaternion GetSpawnEndRotation ()
	{
		return endPosition.rotation;
	}

	public override SpawnTypes GetSpawnType ()
	{
		return spawnType;
	}

	public override StaticSpawnTypes GetSpawnStaticType ()
	{
		return staticSpawnType;
	}
}
