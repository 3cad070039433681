/*
 * Pulses the material's _Blend value between 0.25 and 1 by smokeSpeed per frame, starting from a
 * random value between 128/255 and 254/255.
 */
using UnityEngine;

public class Smoke : MonoBehaviour 
{
	public float smokeSpeed = 0.001f;
	
	void Start () 
	{
		mat = renderer.material;
		direction = 1;
		mat.SetFloat("_Blend", Random.Range(128,255) / 255f);
	}
	
	void Update()
	{
		range = mat.GetFloat("_Blend");
		
		range += direction * smokeSpeed;
		
		if (range >= 1f)
		{
			range = 1f;
			direction = -1;
		}
		else
		if (range <= 0.25f)
		{
			range = 0.25f;
			direction = 1;
		}
		
		mat.SetFloat("_Blend", range);
	}
	
	private Material mat;
	private float range;
	private int direction;
}
