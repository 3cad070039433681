/*
 * Writes probeIntensity once, at start, into the _ProbeIntensity property of each listed mesh and
 * skinned renderer material, skipping materials whose shader lacks that property.
 */
using UnityEngine;

public class ProbeIntensity : MonoBehaviour
{
	public MeshRenderer[] myRenderers;
	public SkinnedMeshRenderer[] mySkinnedRenderers;
	
	public float probeIntensity = 0.4f;
	
	void Start()
	{
		foreach( MeshRenderer r in myRenderers )
			if( r.material.HasProperty( "_ProbeIntensity" ) )
				r.material.SetFloat( "_ProbeIntensity", probeIntensity );
		foreach( SkinnedMeshRenderer r in mySkinnedRenderers )
			if( r.material.HasProperty( "_ProbeIntensity" ) )
				r.material.SetFloat( "_ProbeIntensity", probeIntensity );
	}
}
