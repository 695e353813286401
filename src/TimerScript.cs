/*
 * Counts the level time down once per second after timeOn is called. While time remains it shows
 * minutes:seconds; at zero it opens the game over dialog with the time-up sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using GssAdSdk;
using UnitySampleAssets.Vehicles.Car;
using UnitySampleAssets.Vehicles.Aeroplane;
using UnitySampleAssets.CrossPlatformInput;

public class TimerScript : MonoBehaviour 
{

	public Text timerText;
	public GameObject gameOverDialog;
	public Sprite timeUp;
	private float timeOfLevel;
	private int currentLevel;
	private bool IsGameStarted = false;
	private int levelNo;
	
	// Use this for initialization
	void Start () 
	{
		levelNo	= PlayerPrefs.GetInt ("Selected Level", 0);
		// Read as a whole number of seconds; each GameTimer call subtracts 1.
		timeOfLevel = PlayerPrefs.GetInt ("Level Time", 1);
	}

	void GameTimer()
	{
		timeOfLevel--;
		if (timeOfLevel >0f) {
			timerText.text = ToMinutesSeconds ((int)timeOfLevel);
		} else if(timeOfLevel <= 0f) {
			gameOverDialog.transform.GetChild (1).GetComponent<Image> ().sprite = timeUp;
			gameOverDialog.SetActive (true);
			print ("Timer Script");
		}
	}

	public void timeOn()
	{
		InvokeRepeating ("GameTimer", 0f, 1f);
	}

	string ToMinutesSeconds (int time)
	{
		int minutes = time / 60;
		int seconds = time % 60;
		// Example: 125 gives 2:05.
		return minutes + ":" + seconds.ToString("00");
	}

	public void hideTimer()
	{
		// Raises the remaining time to 1000 before hiding.
		timeOfLevel = 1000f;
		this.gameObject.SetActive (false);
	}
}
