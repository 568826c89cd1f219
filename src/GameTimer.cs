using UnityEngine;

/// <summary>
/// Run timer. It counts from StartTime with paused spans left out, and when the run time reaches
/// the duration while the run is live, it ends the run as time up, which sets
/// GamePlayScript.isGameOver.
/// </summary>
public class GameTimer : MonoBehaviour {

	private int duration;
	private float startTime, pausedAt, pausedTotal;
	private bool isStarted, isPaused;

	public void SetTimeDuration (int seconds) {
		duration = seconds;
	}

	public void StartTime () {
		startTime = Time.time;
		pausedTotal = 0;
		isPaused = false;
		isStarted = true;
	}

	/// <summary>
	/// Pause and Resume before StartTime change nothing.
	/// </summary>
	public void Pause () {
		if (isStarted && !isPaused) {
			pausedAt = Time.time;
			isPaused = true;
		}
	}

	public void Resume () {
		if (isStarted && isPaused) {
			pausedTotal += Time.time - pausedAt;
			isPaused = false;
		}
	}

	/// <summary>
	/// Whole seconds of run time.
	/// </summary>
	public int GetElapsedTime () {
		if (!isStarted) {
			return 0;
		}
		return (int)((isPaused ? pausedAt : Time.time) - startTime - pausedTotal);
	}

	void Update () {
		if (isStarted && !GamePlayScript.isGameOver && GetElapsedTime () >= duration) {
			GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", 2);
		}
	}
}
