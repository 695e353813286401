/*
 * Measures seconds since level load minus paused time, with start shifted by Increment and
 * Decrement. The Get methods return the last value while paused. Toggle returns true at most once
 * per timeDelay of elapsed time.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private bool	isStarted = false;
	private bool 	isPaused = false;
	private float 	timeDelay = 0.0f;
	private double start = -1,startTime = -1;
	private double seconds = -1,start_paused_seconds=-1,paused_seconds= -1;

	public void reset ()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void Start ()
	{
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void resume(){
		isPaused = false;
		// Example: paused at 10 and resumed at 13 adds 3, so elapsed time leaves out that span.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	public void SetTimeDuration (float t)
	{
		timeDelay = t;
	}
	public void Increment(float t){
		start += t;
		// A start later than now would give negative elapsed time, so reset sets start to now and
		// elapsed to 0.
		if (start > Time.timeSinceLevelLoad) {
			reset();
		}
	}
	public void Decrement(float t){
		start -= t;
		if (start < 0) {
			reset();
		}
	}
	public int GetElapsedTime(){
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
		}
		return (int) seconds;
	}
	public float GetElapsedSeconds ()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
		}
		return (float) seconds;
	}
	public bool Toggle ()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With timeDelay 5 and a call every frame, this is true near 5, 10 and 15 s.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}
			return false;
		}
		return false;
	}

}
