/*
 * Runs the level-complete screen. Start marks the game over and unlocks the next level in
 * PlayerPrefs. It also silences the level audio, hides Next after level 10 and requests an
 * interstitial ad 2 s later. The button handlers store the target scene under NextScene and then
 * load the Loading scene. Main Menu and Restart also set the one-shot level flags back to true.
 */
using System;
using GssAdSdk;
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : GSSNetworkHandlerDelegate
{
    public Text xpText;


    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("TimerImage"))
        {
            GameObject.Find("TimerImage").SetActive(false);
        }
        GameConstants.isGameOver = true;
        // Unlocks only below level 10, and only when the next level is not yet unlocked; for
        // example, with Selected Level 3 and Levels Unlocked 3, 4 > 3, so Levels Unlocked becomes
        // 4.
        if (PlayerPrefs.GetInt("Selected Level") < 10 &&
            PlayerPrefs.GetInt("Selected Level") + 1 > PlayerPrefs.GetInt("Levels Unlocked"))
        {
            PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1) + 1);
        }
        if (GameObject.Find("Audio"))
        {
            GameObject.Find("Audio").SetActive(false);
        }
        else if (GameObject.Find("AircraftPropeller"))
        {
            // A level without an Audio object has every AudioSource on AircraftPropeller disabled
            // instead.
            AudioSource[] sources = GameObject.Find("AircraftPropeller").GetComponents<AudioSource>();
            foreach (AudioSource s in sources)
            {
                s.enabled = false;
            }
        }

        if (PlayerPrefs.GetInt("Selected Level") == 10)
        {
            GameObject.Find("Next").SetActive(false);
        }
        MelrovikAds.logScreen("Level " + Application.loadedLevelName + " Complete");
        // Clears the saved checkpoint so the next play of a level starts from its beginning.
        PlayerPrefs.SetInt("Checkpoint", 0);
        GameObject.Find("GamePlayMusic").SetActive(false);
        GameObject.Find("Siren").audio.Stop();
        audio.Play();
        Invoke("ShowAdsAfterTime", 2.0f);
    }

    public void InviteFriendsButtonClick()
    {
        MelrovikAds.sendAppInvite("Police Airplane Prison Flight",
                                  "I am playing this game. You should also try it. Download Now.");
    }

    void ShowAdsAfterTime()
    {
        // AdShowTime starts at 1 and grows after each call, so requests alternate between the
        // GamePlay1 and GamePlay placements, starting with GamePlay1, and are only made on
        // Android.
        if (GameConstants.AdShowTime % 2 == 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                
                MelrovikAds.getInterestitial("GamePlay");
            }
            
        }
        else
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                MelrovikAds.getInterestitial("GamePlay1");
            }
        }
        GameConstants.AdShowTime++;
    }

    public void NextButtonClick()
    {
        GameObject.Find("buttonclick").audio.Play();
        GameConstants.wasInGamePlay = true;
        // Restores the normal time scale before the next scene loads.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Selected Level") < 10)
        {
            PlayerPrefs.SetInt("Selected Level", (PlayerPrefs.GetInt("Selected Level") + 1));
        }
        else
        {
            Application.LoadLevel("LevelSelectionScroll");
        }
        MelrovikAds.logScreen("Next Level Button Click");
        // The scene name is built from the possibly incremented level number; for example,
        // Selected Level 4 becomes 5 and NextScene becomes Level5.
        PlayerPrefs.SetString("NextScene", "Level" + PlayerPrefs.GetInt("Selected Level"));
        Application.LoadLevel("Loading");
    }

    public void MainMenuButtonClick()
    {
        // Statics survive scene loads, so the one-shot level flags cleared by CarColliderScript
        // are set back before leaving.
        if (Application.loadedLevelName.Equals("Level4"))
        {
            GameConstants.level4 = true;

        }
        else if (Application.loadedLevelName.Equals("Level5"))
        {
            GameConstants.level5 = true;
        }
        else if (Application.loadedLevelName.Equals("Level10"))
        {
            GameConstants.level10 = true;
        }
        Time.timeScale = 1;
        GameObject.Find("buttonclick").audio.Play();
        PlayerPrefs.SetString("NextScene", "MainMenu");
        Application.LoadLevel("Loading");
    }

    public void RestartButtonClick()
    {
        // Like Main Menu, a restart sets the one-shot flag back so the replayed level runs its
        // plane sequence again.
        if (Application.loadedLevelName.Equals("Level4"))
        {
            GameConstants.level4 = true;

        }
        else if (Application.loadedLevelName.Equals("Level5"))
        {
            GameConstants.level5 = true;
        }
        else if (Application.loadedLevelName.Equals("Level10"))
        {
            GameConstants.level10 = true;
        }
        GameObject.Find("buttonclick").audio.Play();
        Time.timeScale = 1;
        MelrovikAds.logScreen("Level " + Application.loadedLevelName + " Restart");
        PlayerPrefs.SetString("NextScene", Application.loadedLevelName);
        Application.LoadLevel("Loading");
    }

    public override void NetworkCallFailure(string errorMsg)
    {
        // When the network call fails, the ad SDK is initialised with null; on success it receives
        // the returned data.
        MelrovikAds.init(null);
    }

    public override void NetworkCallSuccess(string data)
    {
        MelrovikAds.init(data);
    }


    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        MelrovikAds.onApplicationQuit();
    }
}
