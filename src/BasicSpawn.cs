/*
 * Base for spawn points: subclasses supply start and end poses, spawn kinds and an optional path,
 * and IsOccupied marks whether an enemy holds the point.
 */
using UnityEngine;

public abstract class BasicSpawn : MonoBehaviour {
	
	public EnemyTypes availableType;
	public bool isLoopable;
	public float distanceMultiplier = 1.0f;
	public bool IsOccupied { get; set; }
	
	abstract public Vector3 GetSpawnPosition();
	abstract public Quaternion GetSpawnRotation();
	abstract public Vector3 GetSpawnEndPosition();
	abstract public Quaternion GetSpawnEndRotation();
	abstract public SpawnTypes GetSpawnType();
	abstract public StaticSpawnTypes GetSpawnStaticType();
	
	/// <summary>
	/// Returns null unless overridden; EnemyDrone indexes this array every frame, so spawns it uses
	/// must override it.
	/// </summary>
	virtual public Transform[] GetPath() { return null; }
	
	void Awake()
	{
		// Hides the spawn's own mesh renderers and those of its children at runtime.
		MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer m in mr) {
			m.enabled = false;
		}
	}
}
