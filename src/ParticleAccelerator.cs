/*
 * Sets the attached particle system's playback speed once, at start, to timeScale.
 */
using UnityEngine;

public class ParticleAccelerator : MonoBehaviour
{
	public float timeScale = 1.0f;

	void Start()
	{
		ParticleSystem ps = GetComponent< ParticleSystem >();
		if( ps != null )
			ps.playbackSpeed = timeScale;
	}
}
