/*
 * Per-part tuning data: hit transforms, vanish and dead times, health and score.
 */
using UnityEngine;

public class EnemyPartAttributes : MonoBehaviour {

	public Transform[] hit;
	public float vanishTime = 1.0f;
	public float deadTime = 3.0f;
	public float health = 100.0f;
	public float score = 5.0f;
	
}
