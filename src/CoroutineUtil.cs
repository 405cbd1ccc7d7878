using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
	// Waits on the unscaled clock, so it goes on while the game is paused.
	public static IEnumerator WaitForRealSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while(Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}
}
