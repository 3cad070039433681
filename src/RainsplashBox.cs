/*
 * Shows a pregenerated rain-splash mesh taken from the parent RainsplashManager, which Start needs
 * to exist, and fades it in after the manager's delay while the game is unpaused. Update first
 * enables the renderer, then raises _Alpha toward 1.
 */
using UnityEngine;

public class RainsplashBox : MonoBehaviour 
{
	MeshRenderer mr;
	MeshFilter mf;
	
	Bounds bounds;					// cull box
	
	RainsplashManager manager;		// NULL default; cached anyway

	bool isActive;
	
	float alphaX;
	float alpha = 1.0f;

	void Start()
	{
		transform.localRotation = Quaternion.identity;
		
		manager = transform.parent.GetComponent< RainsplashManager >();
		bounds = new Bounds( new Vector3( transform.position.x, 0, transform.position.z ), new Vector3( manager.areaSize, Mathf.Max( manager.areaSize, manager.areaHeight ), manager.areaSize ) );
		
		mf = GetComponent< MeshFilter >();
		mf.sharedMesh = manager.GetPreGennedMesh();
		
		mr = GetComponent< MeshRenderer >();
		
		enabled = true;

		// Before the delay, start hidden at zero alpha so Update fades it in; after it, alpha
		// stays 1 and the box simply appears at full strength.
		if( Time.time < manager.delay )
		{
			mr.enabled = false;
			alpha = 0.0f;
			mr.material.SetFloat( "_Alpha", alpha );
		}
		else
		{
			isActive = false;
		}
	}
	
	void Update()
	{
		if( manager != null && manager.GameMaster != null && !manager.GameMaster.IsPaused )
		{
			if( !isActive )
			{
				if( Time.time > manager.delay )
				{
					mr.enabled = true;
					isActive = true;
				}
			}
			else
			{
				if( alpha < 1.0f )
				{
					// alphaX grows 0.1 per second and alpha is alphaX squared over 2, so it
					// reaches 1 at alphaX of about 1.41, after roughly 14 unpaused seconds.
					alphaX += Time.deltaTime * 0.1f;
					this.alpha = Mathf.Pow( alphaX, 2.0f ) / 2.0f;
					
					if( this.alpha >= 1.0f )
					{
						this.alpha = 1.0f;
					}
					
					mr.material.SetFloat( "_Alpha", this.alpha );
				}
			}
		}
	}
	
	void OnBecameVisible()
	{
		// no need
	}
	
	void OnBecameInvisible()
	{
		// no need
	}

	void OnDrawGizmos()
	{
		if( transform.parent )
		{
			manager = transform.parent.GetComponent< RainsplashManager >();

			Gizmos.color = new Color( 0.85f, 0.85f, 0.85f, 0.75f );
			if( manager != null )
				Gizmos.DrawWireCube( transform.position + transform.up * manager.areaHeight * 0.5f, new Vector3( manager.areaSize, manager.areaHeight, manager.areaSize ) );
		}
	}
}
