/*
 * A stationary spawn point whose static type decides the approach. Up rises into place from below,
 * while left and right stay in place and tilt about the z axis. The end position is always this
 * transform's position.
 */
using UnityEngine;

public class SpawnStatic : BasicSpawn {

	public StaticSpawnTypes staticSpawnType;
	public float upPosition = 2.0f;
	public float sideRotation;

	/// <summary>
	/// Private and never assigned here, so GetSpawnType returns the enum's default value.
	/// </summary>
	SpawnTypes spawnType;
	/// <summary>
	/// Cached in Start, so the getters require Start to have run first.
	/// </summary>
	Transform myTransform;

	void Start ()
	{
		myTransform = this.transform;
	}

	public override Vector3 GetSpawnPosition ()
	{
		switch(staticSpawnType)
		{
		case StaticSpawnTypes.up:
			// Example: a transform at y 5 with upPosition 2 starts the enemy at y 3.
			return new Vector3(myTransform.position.x, myTransform.position.y-upPosition, myTransform.position.z);
			
		case StaticSpawnTypes.left:
			return myTransform.position;
			
		case StaticSpawnTypes.right:
			return myTransform.position;
			
		case StaticSpawnTypes.none:
			return myTransform.position;
		}
		
		return myTransform.position;
	}
	
	public override Quaternion GetSpawnRotation ()
	{
		return myTransform.rotation;
	}
	
	public override Vector3 GetSpawnEndPosition ()
	{
		return myTransform.position;
	}
	
	public override Quaternion GetSpawnEndRotation ()
	{
		switch(staticSpawnType)
		{
		case StaticSpawnTypes.up:
			return myTransform.rotation;
			
		case StaticSpawnTypes.left:
			// Example: a z angle of 10 with sideRotation 30 ends at -20 for left and 40 for right.
			return Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x,
			                                    myTransform.rotation.eulerAngles.y,
			                                    myTransform.rotation.eulerAngles.z-sideRotation));
			
		case StaticSpawnTypes.right:
			return Quaternion.Euler(new Vector3(myTransform.rotation.eulerAngles.x,
			                                    myTransform.rotation.eulerAngles.y,
			                                    myTransform.rotation.eulerAngles.z+sideRotation));
			
		case StaticSpawnTypes.none:
			return myTransform.rotation;
		}
		return myTransform.rotation;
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
