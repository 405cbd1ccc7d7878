using UnityEngine;

/// <summary>
/// Times the starter pack offer on the unscaled clock.
/// </summary>
public class LocalChrono
{
	public float offerSeconds = 3600f;

	// Seconds left of the offer started at startTime, never below 0.
	public float GetRemainingUnescaled(float startTime)
	{
		return Mathf.Max(offerSeconds - (Time.realtimeSinceStartup - startTime), 0);
	}
}
