using UnityEngine;

/// <summary>
/// Counts game time while started. Toggle is true once each time the duration has run out, and the
/// count then starts again.
/// </summary>
public class Timer : MonoBehaviour {
	float duration;
	float startTime;
	bool isRunning;

	public void SetTimeDuration (float seconds) {
		duration = seconds;
	}

	// Does nothing while already running.
	public void StartTimer () {
		if (!isRunning) {
			isRunning = true;
			startTime = Time.time;
		}
	}

	public void Stop () {
		isRunning = false;
	}

	public bool Toggle () {
		if (!isRunning || Time.time - startTime < duration)
			return false;
		startTime = Time.time;
		return true;
	}
}
