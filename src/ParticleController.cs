/*
 * Sets the emission rates of the left, right, back and down particle systems every frame. The
 * rates come from the direction this object moved since the previous frame, measured in its own
 * local axes.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

	private Transform tr;
	private float left;
	private float right;
	private float	down;
	private float	back;

	public ParticleSystem pLeft1;
	public ParticleSystem pLeft2;
	public ParticleSystem pRight1;
	public ParticleSystem pRight2;
	public ParticleSystem pBack1;
	public ParticleSystem pBack2;
	public ParticleSystem pBack3;
	public ParticleSystem pBack4;
	public ParticleSystem pDown1;
	public ParticleSystem pDown2;
	public ParticleSystem pDown3;
	public ParticleSystem pDown4;

	private Vector3 previousPosition;
	private Vector3 deltaPosition;

	private float rate = 40;

	void Awake ()
	{
		tr = transform;
	}
	
	void Update () 
	{
		// The inverse rotation turns the world-space step into local space. previousPosition
		// starts at the origin, so the first frame measures from there.
		deltaPosition = Quaternion.Inverse(tr.rotation) * (tr.position-previousPosition);
		left = right = down = back = 0;
		
		// Example: a local step of (-3,0,-4) normalizes to (-0.6,0,-0.8). That gives right 0.6,
		// and down and back 0.8 each, for rates of 24 and 32.
		if (deltaPosition.normalized.z < 0)
			down = Mathf.Abs(deltaPosition.normalized.z);
		
		if (deltaPosition.normalized.z < 0)
			back = Mathf.Abs(deltaPosition.normalized.z);
		
		if ( deltaPosition.normalized.x < 0)
			right = Mathf.Abs(deltaPosition.normalized.x);

		if ( deltaPosition.normalized.x > 0)
			left = Mathf.Abs(deltaPosition.normalized.x);
		
		previousPosition = tr.position;

		SetParticles();
	}

	void SetParticles()
	{
		pLeft1.emissionRate 	= left * rate;
		pLeft2.emissionRate 	= left * rate;
		pRight1.emissionRate 	= right * rate;
		pRight2.emissionRate 	= right * rate;
		pBack1.emissionRate 	= back * rate;
		pBack2.emissionRate 	= back * rate;
		pBack3.emissionRate 	= back * rate;
		pBack4.emissionRate 	= back * rate;
		pDown1.emissionRate 	= down * rate;
		pDown2.emissionRate 	= down * rate;
		pDown3.emissionRate 	= down * rate;
		pDown4.emissionRate 	= down * rate;
	}
}
