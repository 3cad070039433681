using UnityEngine;
using System.Collections;

/// <summary>
/// Repeating variant: it stays in the scene and sparks every minDelay to maxDelay seconds once the
/// start delay has run out.
/// </summary>
public class LightningCloud : MonoBehaviour
{
	public AudioClip[] sounds;
	
	public float minDelay = 10.0f;				// min/max delay
	public float maxDelay = 30.0f;

	public Vector2 minMaxOffsetUD = Vector2.zero;			// perlin offset for local up, right to add movement to the effects		
	public Vector2 minMaxOffsetLR = Vector2.zero;

	public float delay;							// start delay (for cascading multiple time-delayed spawns)
	
	AudioSource myAudio;			// shortcut to object components
	float nextTime;					// next spawn time (timegated)
	
	private Color lightningCurrentColor;		// current lightning color values
	private Color lightningReferenceColor;		// the reference color, what we shoot for based on target color (normal vs saturated)
	private Color myTargetColor;
	private Color myCurrentColor;
	private Color myReferenceColor;

	public Vector2[] colorIntensities;			// sets of min/max intensities to jump between
	public Vector2[] timers;					// sets of min/max times to hold the above values
	public bool lerped = false; 				// whether to blend between each intensity value or snap
	
	MeshRenderer myRenderer;					// lightning and its halo renderers (enable/dsiable halo)
	MeshRenderer myHalo;	

	Transform myTransform;						// shortct to own transform
	Transform playerTransform;					// shortcut to player transform

	Vector3 myRefPosition;						// reference for local position
	float distanceToPlayer;						// cached distance to the player (used for effect/sound levels)
	
	string colorName = "_TintColor";			// default shader color property name

	GameMaster gameMaster;						// cached GameMaster

	void Start()
	{
		gameMaster = GameObject.FindGameObjectWithTag( "GameMaster" ).GetComponent< GameMaster >();

		myAudio = GetComponent< AudioSource >();
		myRenderer = GetComponent< MeshRenderer >();
		myHalo = GetComponentsInChildren< MeshRenderer >()[1];
		myHalo.enabled = false;
		
		myTransform = transform;
		myRefPosition = myTransform.position;
		playerTransform = GameObject.FindGameObjectWithTag( "Player" ).transform;
		
		distanceToPlayer = Vector3.Distance( new Vector3( myTransform.position.x, 0.0f, myTransform.position.z ), playerTransform.position );
		
		// Save reference color
		myCurrentColor = myReferenceColor = GetComponent< MeshRenderer >().material.GetColor( colorName );
		myRenderer.material.SetColor( colorName, myCurrentColor * 0.0f );
		
		// The first spark comes no sooner than minDelay seconds after Start.
		nextTime = Time.time + Random.Range( minDelay, maxDelay );
	}

	void Update()
	{
		if( !gameMaster.IsPaused )
		{
			// nextTime keeps counting during the start delay, so an overdue spark fires as soon as
			// delay reaches zero.
			if( delay <= 0.0f && nextTime < Time.time )
			{
				// Rescheduled before sparking, so the interval is measured from this spark.
				nextTime = Time.time + Random.Range( minDelay, maxDelay );
				Spark();
			}

			if( delay > 0.0f )
				delay -= Time.deltaTime;
		}
	}

	public void Spark()
	{
		// The vertical offset is taken from the saved start position, so offsets do not accumulate
		// across sparks.
		myTransform.localPosition = myRefPosition + new Vector3( 0.0f, Random.Range( minMaxOffsetUD.x, minMaxOffsetUD.y ), 0.0f );
		myTransform.localPosition = myTransform.position + Random.Range( minMaxOffsetLR.x, minMaxOffsetLR.y ) * myTransform.right;

		myAudio.clip = sounds[Random.Range( 0, sounds.Length )];
		// Thunder lags the flash by 1 s.
		myAudio.PlayDelayed( 1.0f );
		myHalo.enabled = true;

		// If sparks come closer together than the color sequence lasts, both sets of coroutines
		// write the same color fields and the last writer wins each frame.
		StartCoroutine( MyColorUpdate() );
		StartCoroutine( MyColorAmplitude() );
	}

	// update color (change by desired intensity/pop-off-ness)
	IEnumerator MyColorUpdate()
	{
		float t = 0.0f;
		// As with the one-shot flash, only about 4 s of the sequence is applied.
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
			// Random factor in [x, y] times the reference color; alpha is overwritten below.
			myTargetColor = myReferenceColor * Random.Range( colorIntensities[i].x, colorIntensities[i].y );
			// alpha change not needed, but in case shader needs it...
			myTargetColor.a = 1.0f;

			// Steps without a matching timer switch immediately.
			if( i < timers.Length )
				yield return new WaitForSeconds( Random.Range( timers[i].x, timers[i].y ) );
		}

		myHalo.enabled = false;

		myTargetColor = myReferenceColor * 0.0f;
		// alpha change not needed, but in case shader needs it...
		myTargetColor.a = 0.0f;
	}
}
