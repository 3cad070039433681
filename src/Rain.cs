/*
 * Keeps this rain object above the player. WaitForPlayer polls every half second until a
 * Player-tagged object exists, then starts FollowPlayer, which repositions once per second rather
 * than every frame.
 */
using UnityEngine;
using System.Collections;

public class Rain : MonoBehaviour
{
	Transform playerTransform;
	Transform myTransform;
	float height;
	
	void Start()
	{
		myTransform = transform;

		height = myTransform.position.y;
		
		StartCoroutine( WaitForPlayer() );
	}

	// wait for potential current transition (or anything currently at the start of the level)
	IEnumerator WaitForPlayer()
	{
		while( playerTransform == null )
		{
			GameObject go = GameObject.FindGameObjectWithTag( "Player" );
			if( go )
			{
				playerTransform = go.transform;
				StartCoroutine( FollowPlayer() );
				yield break;
			}

			yield return new WaitForSeconds( 0.5f );
		}
	}

	IEnumerator FollowPlayer()
	{
		while( true )
		{
			// The starting world y is reused as an offset above the player's height.
			myTransform.position = playerTransform.position + Vector3.up * height;
	
			yield return new WaitForSeconds( 1.0f );
		}
	}
}
