using UnityEngine;
using System.Collections;

/// <summary>
/// One-shot flash: it sparks once from Start, then destroys its own GameObject after the thunder
/// clip stops.
/// </summary>
public class Lightning : MonoBehaviour
{
	public AudioClip[] sounds;
	AudioSource myAudio;			// shortcut to object components
	
	private Color lightningCurrentColor;		// current lightning color values
	private Color lightningReferenceColor;		// the reference color, what we shoot for based on target color (normal vs saturated)
	private Color myTargetColor;
	private Color myCurrentColor;
	private Color myReferenceColor;

	public Vector2[] colorIntensities;			// sets of min/max intensities to jump between
	public Vector2[] timers;					// sets of min/max times to hold the above values
	public bool lerped = false; 				// whether to blend between each intensity value or snap
	
	MeshRenderer myRenderer;					// lightning and its halo renderers (enable/dsiable halo)
	public MeshRenderer myHalo;	

	Transform myTransform;						// shortct to own transform
	Transform playerTransform;					// shortcut to player transform
	
	Vector3 myRefPosition;						// reference for local position
	float distanceToPlayer;						// cached distance to the player (used for effect/sound levels)
	
	public float distance = 800.0f;				// distance to camera
	
	public float minDelay = 10.0f;				// min/max delay
	public float maxDelay = 30.0f;

	public Vector2 minMaxOffsetUD = Vector2.zero;			// perlin offset for local up, right to add movement to the effects		
	public Vector2 minMaxOffsetLR = Vector2.zero;

	string colorName = "_TintColor";						// default shader color property name
	
	void Start()
	{
		myAudio = GetComponent< AudioSource >();
		myRenderer = GetComponent< MeshRenderer >();
		myHalo.enabled = false;

		myTransform = transform;
		myRefPosition = myTransform.position;
		playerTransform = GameObject.FindGameObjectWithTag( "Player" ).transform;
		
		distanceToPlayer = Vector3.Distance( new Vector3( myTransform.position.x, 0.0f, myTransform.position.z ), playerTransform.position );
		
		// Save reference color
		myCurrentColor = myReferenceColor = GetComponent< MeshRenderer >().material.GetColor( colorName );
		myRenderer.material.SetColor( colorName, myCurrentColor * 0.0f );
		
		Spark();
	}
	
	public void Spark()
	{
		// random position on screen, some distance from the camera
		myTransform.position = Camera.main.ScreenToWorldPoint( new Vector3( Random.Range( Camera.main.pixelWidth * 0.45f, Camera.main.pixelWidth * 0.55f ), Random.Range( Camera.main.pixelHeight * 0.35f, Camera.main.pixelHeight ), distance ) );
		
		myAudio.clip = sounds[Random.Range( 0, sounds.Length )];
		// Thunder starts 0.2 s after the flash appears.
		myAudio.PlayDelayed( 0.2f );
		myHalo.enabled = true;
		
		StartCoroutine( MyColorUpdate() );
		StartCoroutine( MyColorAmplitude() );

		// Destroying the object also ends both color coroutines.
		StartCoroutine( DelayedDestroy() );
	}

	IEnumerator DelayedDestroy()
	{
		while( true )
		{
			if( !myAudio.isPlaying )
				Destroy( gameObject );

			yield return new WaitForEndOfFrame();
		}
	}

	// update color (change by desired intensity/pop-off-ness)
	IEnumerator MyColorUpdate()
	{
		float t = 0.0f;
		// Color is written for about 4 s only. Any part of the intensity sequence after that,
		// including the final fade to zero, never reaches the material.
		while( t < 4.0f )
		{
			t += Time.deltaTime;

			if( !lerped )
				myCurrentColor = myTargetColor;
			else
				myCurrentColor = Color.Lerp( myCurrentColor, myTargetColor, 0.25f );

			myRenderer.material.SetColor( colorName, myCurrentColor );

			yield return new WaitForEndOfFrame();
		}
	}

	// wait by set intensities (with set timeouts between each)
	IEnumerator MyColorAmplitude()
	{
		for( int i = 0; i < colorIntensities.Length; ++ i )
		{
			// Each step scales the reference color by a random factor in [x, y]. For example,
			// (0.5, 2) on a channel of 0.4 gives 0.2 to 0.8.
			myTargetColor = myReferenceColor * Random.Range( colorIntensities[i].x, colorIntensities[i].y );
			// alpha change not needed, but in case shader needs it...
			myTargetColor.a = 1.0f;

			// Steps beyond the end of timers switch without waiting, so only the last of them
			// stays visible.
			if( i < timers.Length )
				yield return new WaitForSeconds( Random.Range( timers[i].x, timers[i].y ) );
		}

		myHalo.enabled = false;

		// Target is fully clear; with lerped on, this decays instead of snapping.
		myTargetColor = myReferenceColor * 0.0f;
		// alpha change not needed, but in case shader needs it...
		myTargetColor.a = 0.0f;
	}
}
