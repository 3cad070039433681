/*
 * Scrolls two texture layers of this object's material along v each frame, _MainTex and _Texture2,
 * at separate speeds; the step is per frame, so scroll speed follows frame rate.
 */
using UnityEngine;

public class KominKour : MonoBehaviour 
{
	public float ySpeedTop = 0.00005f;
	public float ySpeedBottom = 0.00001f;
	
	private Material mat;
	private Vector2 offsetTop = Vector2.zero;
	private Vector2 offsetBottom = Vector2.zero;
	
	void Start () 
	{
		mat = renderer.material;
	}
	
	void Update()
	{
		offsetTop += new Vector2(0, ySpeedTop);
		mat.SetTextureOffset("_MainTex", offsetTop);
		
		offsetBottom += new Vector2(0, ySpeedBottom);
		mat.SetTextureOffset("_Texture2", offsetBottom);
	}
}
