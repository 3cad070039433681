using UnityEngine;

/// <summary>
/// Parent of the RainsplashBoxes: the size of their area, the delay before the splashes show, and
/// the one splash mesh they all share.
/// </summary>
public class RainsplashManager : MonoBehaviour
{
	public int numberOfSplashes = 100;
	public float splashSize = 0.5f;
	public float areaSize = 10f;
	public float areaHeight = 5f;
	/// <summary>
	/// Seconds from the level start before the splashes show.
	/// </summary>
	public float delay;

	Mesh preGennedMesh;
	GameMaster gameMaster;

	/// <summary>
	/// The GameMaster of the level (tagged "GameMaster"), or null when there is none.
	/// </summary>
	public GameMaster GameMaster {
		get {
			if (gameMaster == null) {
				GameObject go = GameObject.FindGameObjectWithTag("GameMaster");
				if (go != null)
					gameMaster = go.GetComponent<GameMaster>();
			}
			return gameMaster;
		}
	}

	/// <summary>
	/// Builds once, then returns, a mesh of numberOfSplashes flat quads scattered at random over the
	/// area at ground level.
	/// </summary>
	public Mesh GetPreGennedMesh()
	{
		if (preGennedMesh != null)
			return preGennedMesh;

		Vector3[] vertices = new Vector3[numberOfSplashes * 4];
		Vector2[] uv = new Vector2[numberOfSplashes * 4];
		int[] triangles = new int[numberOfSplashes * 6];
		float half = splashSize * 0.5f;
		for (int i = 0; i < numberOfSplashes; i++) {
			Vector3 center = new Vector3(Random.Range(-0.5f, 0.5f) * areaSize, 0f, Random.Range(-0.5f, 0.5f) * areaSize);
			int v = i * 4;
			vertices[v] = center + new Vector3(-half, 0f, -half);
			vertices[v + 1] = center + new Vector3(half, 0f, -half);
			vertices[v + 2] = center + new Vector3(half, 0f, half);
			vertices[v + 3] = center + new Vector3(-half, 0f, half);
			uv[v] = new Vector2(0f, 0f);
			uv[v + 1] = new Vector2(1f, 0f);
			uv[v + 2] = new Vector2(1f, 1f);
			uv[v + 3] = new Vector2(0f, 1f);
			// Clockwise seen from above, so the quads face up.
			int t = i * 6;
			triangles[t] = v;
			triangles[t + 1] = v + 2;
			triangles[t + 2] = v + 1;
			triangles[t + 3] = v;
			triangles[t + 4] = v + 3;
			triangles[t + 5] = v + 2;
		}

		preGennedMesh = new Mesh();
		preGennedMesh.vertices = vertices;
		preGennedMesh.uv = uv;
		preGennedMesh.triangles = triangles;
		return preGennedMesh;
	}
}
