using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the trails of a shooter's shots: each runs from the muzzle to where the shot goes and lives
/// for a moment.
/// </summary>
public class BulletTrail : MonoBehaviour {

	private const float LIFE_TIME = 0.1f;

	public struct Trail {
		public Vector3 start;
		public Vector3 end;
		public float endTime;
	}

	private List<Trail> trails = new List<Trail>();

	/// <summary>
	/// The trails still showing.
	/// </summary>
	public List<Trail> Trails {
		get { return trails; }
	}

	/// <summary>
	/// A trail to the point the shot hit. The damage values are the shot's effect where it lands;
	/// turrets pass zeros, their fire is only seen.
	/// </summary>
	public void InitTrail(Vector3 target, Transform from, RaycastHit hit, float damage, int penetration, float force, float radius, bool explosive) {
		InitTrail(target, from, damage, penetration, force, radius, explosive);
	}

	/// <summary>
	/// A trail to the target of a shot that hit nothing.
	/// </summary>
	public void InitTrail(Vector3 target, Transform from, float damage, int penetration, float force, float radius, bool explosive) {
		Trail trail = new Trail();
		trail.start = from.position;
		trail.end = target;
		trail.endTime = Time.time + LIFE_TIME;
		trails.Add(trail);
	}

	private void Update() {
		trails.RemoveAll(t => t.endTime <= Time.time);
	}
}
