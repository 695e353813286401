/*
 * Handles the pause menu buttons: pause, resume, siren and engine toggles, main menu and restart.
 * Pause nearly stops time and hides the timebar, and Resume sets timeScale back to 1. Both buttons
 * that leave the scene also reset timeScale and load the Loading scene after storing the target
 * name in the NextScene preference.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour 
{
	
	public GameObject EngineStart, EngineStop, SirenOn, SirenOff, lights,timebar;

	// Use this for initialization
	void Start () {
	}

	public void PauseButtonClick()
	{
		// Near zero rather than exactly zero; Resume and both scene changes set it back to 1.
		Time.timeScale = 0.000001f;
		gameObject.SetActive (true);
		timebar.SetActive(false);
		GameObject.Find ("buttonclick").audio.Play ();
		// An interstitial is requested unless the Ads preference is 1.
		if(PlayerPrefs.GetInt("Ads",0)!=1) {
			GssAdSdk.MelrovikAds.getInterestitial("Pause");			
		}
	}

	public void SirenOnButtonClick()
	{
		SirenOff.SetActive (true);
		SirenOn.SetActive (false);
		GameObject.Find ("buttonclick").audio.Play ();
		GameObject.Find ("Siren").audio.Play ();
		lights.SetActive (true);
	}

	public void SirenOffButtonClick()
	{
		SirenOff.SetActive (false);
		SirenOn.SetActive (true);
		GameObject.Find ("buttonclick").audio.Play ();
		GameObject.Find ("Siren").audio.Stop ();
		lights.SetActive (false);
	}

	public void EngineStopButtonClick()
	{
		GameObject.Find ("buttonclick").audio.Play ();
		// The stop button sets IsEngineStop to false and the start button sets it to true; each
		// then swaps the pair so only the opposite button shows.
		GameObject.Find ("AircraftPropeller").GetComponent< UnitySampleAssets.Vehicles.Aeroplane.AeroplaneController> ().IsEngineStop = false;
		print ("called");
		EngineStart.SetActive (true);
		EngineStop.SetActive (false);
	}

	public void EngineStartButtonClick()
	{
		GameObject.Find ("buttonclick").audio.Play ();
		GameObject.Find ("AircraftPropeller").GetComponent< UnitySampleAssets.Vehicles.Aeroplane.AeroplaneController> ().IsEngineStop = true;
		print("called");
		EngineStart.SetActive (false);
		EngineStop.SetActive (true);
	}

	public void ResumeButtonClick()
	{
		GameObject.Find ("buttonclick").audio.Play ();
		Time.timeScale = 1f;
		timebar.SetActive (true);
		gameObject.SetActive (false);
	}

	public void MainMenuButtonClick()
	{
		// Each one-shot level flag is set back before leaving.
		if (Application.loadedLevelName.Equals("Level4")) {
			GameConstants.level4=true;
		} else if (Application.loadedLevelName.Equals("Level5")) {
			GameConstants.level5=true;
		} else if (Application.loadedLevelName.Equals("Level10")) {
			GameConstants.level10=true;
		}
		GameObject.Find ("buttonclick").audio.Play ();
		Time.timeScale = 1f;
		PlayerPrefs.SetString ("NextScene","MainMenu");
		Application.LoadLevel ("Loading");
	}



	public void RestartButtonClick()
	{
		// The stored Checkpoint is set to 0 before reloading.
		PlayerPrefs.SetInt ("Checkpoint", 0);
		GameObject.Find ("buttonclick").audio.Play ();
		if (Application.loadedLevelName.Equals("Level4")) {
			GameConstants.level4=true;
		} else if (Application.loadedLevelName.Equals("Level5")) {
			GameConstants.level5=true;
		} else if (Application.loadedLevelName.Equals("Level10")) {
			GameConstants.level10=true;
		}
		Time.timeScale = 1f;
		// The current level name becomes NextScene, so the same level is requested again through
		// Loading.
		PlayerPrefs.SetString ("NextScene",Application.loadedLevelName);
		Application.LoadLevel ("Loading");
	}



}
