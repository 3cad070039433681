/*
 * Waits, one frame at a time, until the given real-time seconds pass, ignoring Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtil {
	public static IEnumerator WaitForRealSeconds(float time){
	    float start = Time.realtimeSinceStartup;
	    while (Time.realtimeSinceStartup < start + time){
	        yield return null;
	    }
	}
}
