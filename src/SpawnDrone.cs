/*
 * A spawn point built from an ordered array of path transforms. It reports a moving spawn with no
 * static type.
 */
using UnityEngine;

public class SpawnDrone : BasicSpawn {
	
	public Transform[] path;
	
	StaticSpawnTypes staticSpawnType = StaticSpawnTypes.none;
	SpawnTypes spawnType = SpawnTypes.moving;
	
	/// <summary>
	/// The start and end poses both come from path[0], so the array needs at least one element. The
	/// whole path is available through GetPath.
	/// </summary>
	public override Vector3 GetSpawnPosition ()
	{
		return path[0].position;
	}
	
	public override Quaternion GetSpawnRotation ()
	{
		return path[0].rotation;
	}
	
	public override Vector3 GetSpawnEndPosition ()
	{
		return path[0].position;
	}
	
	public override Quaternion GetSpawnEndRotation ()
	{
		return path[0].rotation;
	}
	
	public override SpawnTypes GetSpawnType ()
	{
		return spawnType;
	}
	
	public override StaticSpawnTypes GetSpawnStaticType ()
	{
		return staticSpawnType;
	}

	public override Transform[] GetPath ()
	{
		return path;
	}
}
