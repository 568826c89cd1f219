using UnityEngine;

/// <summary>
/// Repeating countdown read from Time, so an inactive clone works too: Toggle is true once the
/// duration has passed since the last reset or toggle, and then counts again.
/// </summary>
public class Timer : MonoBehaviour {

	private int duration;
	private float startTime;

	public void Start () {
		startTime = Time.time;
	}

	public void SetTimeDuration (int seconds) {
		duration = seconds;
	}

	public void reset () {
		startTime = Time.time;
	}

	public bool Toggle () {
		if (Time.time - startTime >= duration) {
			startTime = Time.time;
			return true;
		}
		return false;
	}
}
