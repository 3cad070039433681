/*
 * Fades the alpha of the child object named Glow once StartFading is called, adding fadeSpeed each
 * frame until alpha reaches 1 or 0.
 */
using UnityEngine;

public class Glow : MonoBehaviour 
{
	public float fadeSpeed = 1f;
	
	void Awake()
	{		
		fadeMaterial = transform.FindChild("Glow").renderer.material;
		isFading = false;
		fadeStarted = false;
	}
	
	void Update()
	{
		if (isFading)
		{
			Color c = fadeMaterial.color;
			
			// The step is per frame, not per second: a fadeSpeed of 0.05 from alpha 0 takes 20
			// frames, and a negative value fades out.
			c.a = c.a + fadeSpeed;
			if (c.a >= 1f)
			{
				c.a = 1f;
				isFading = false;
			}
			else
			if(c.a <= 0f)
			{
				c.a = 0f;
				isFading = false;
			}
			
			fadeMaterial.color = c;
		}
	}
	
	public void StartFading()
	{
		fadeStarted = isFading = true;
	}
	
	private Material fadeMaterial;
	
	private bool fadeStarted;
	
	public bool IsFading
	{
		get
		{
			return isFading;
		}
		set
		{
			isFading = value;
		}
	}
	
	public bool FadeStarted
	{
		get
		{
			return fadeStarted;
		}
		set
		{
			fadeStarted = value;
		}
	}
	
	private bool isFading;
}
