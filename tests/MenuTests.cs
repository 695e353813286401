/*
 * Tests the plane selection screen, the level-complete dialog, the pause panel and the rate panel.
 * Each test builds just the objects a script finds by name or needs in its fields, calls the
 * button handlers directly, steps the engine and then checks PlayerPrefs, object activity,
 * Time.timeScale and the console, where the store, ads, URL and Android calls are expected to
 * print lines. Scene changes are checked through the NextScene pref and LeavesThroughLoadingTo,
 * because each exit is expected to pass through the Loading scene first.
 */
using GSSAndroidInApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaneSelectionTests : EngineTest
{
    BusSelectionScript screen;

    void Build(int xp, int selected)
    {
        // XP and the selected plane are stored before the screen's first frame runs.
        PlayerPrefs.SetInt("XP", xp);
        PlayerPrefs.SetInt("Selected Bus", selected);
        screen = Make<BusSelectionScript>("Screen");
        screen.gameObject.AddComponent<AudioSource>();
        MakeFields(screen, name => true);
        // Three planes are children of buses, and cost gives each plane its XP price by index.
        for (int i = 1; i <= 3; i++) Make("Plane" + i, screen.buses);
        screen.XPText = Make<Text>("XP");
        screen.costText = Make<Text>("Cost");
        screen.cost = new[] { 0, 500, 2000 };
        Engine.Frame();
    }

    /// <summary>
    /// Packs the Bus1, Bus2 and Bus3 prefs into bits: 1 means only the first plane is unlocked, 3
    /// the first two and 7 all three.
    /// </summary>
    int Unlocked() { return PlayerPrefs.GetInt("Bus1") + PlayerPrefs.GetInt("Bus2") * 2 + PlayerPrefs.GetInt("Bus3") * 4; }

    [Fact]
    public void TheCarouselShowsUnlockedPlanesAndTheCostOfLockedOnes()
    {
        // With 1600 XP the costs 0 and 500 are met and 2000 is not, so Unlocked is 3; the XP shows
        // with a thousands separator and the left button is hidden on the first plane.
        Build(1600, 1);
        Assert.Equal("1,600", screen.XPText.text);
        Assert.Equal(3, Unlocked());
        Assert.False(screen.leftButton.activeSelf);

        // Of three clicks made within 0.7 s, only one step of 155 is expected, to x = -155, so
        // clicks made while the carousel slides add no steps.
        screen.RightNavButton_OnClick();
        screen.RightNavButton_OnClick();
        Engine.Run(0.7f);
        screen.RightNavButton_OnClick();
        Engine.Run(0.2f);
        Assert.Equal(-155, screen.buses.transform.position.x, 3);
        Assert.True(PlayerPrefs.GetInt("Selected Bus") == 2 && screen.leftButton.activeSelf);

        // The third plane, at x = -310, costs 2,000 XP and stays locked, so Selected Bus remains
        // 2, the lock image and cost text show, and the right button hides at the end of the row.
        screen.RightNavButton_OnClick();
        Engine.Run(1);
        Assert.Equal(-310, screen.buses.transform.position.x, 3);
        Assert.False(screen.rightButton.activeSelf);
        Assert.Equal("You need 2,000XP to unlock this Plane", screen.costText.text);
        Assert.True(PlayerPrefs.GetInt("Selected Bus") == 2 && screen.lockedImg.activeSelf);

        screen.BackButtonClick();
        LeavesThroughLoadingTo("MainMenu");
    }

    [Fact]
    public void UnlockAllNeedsPaymentAndAWatchedVideoAddsAHundredXp()
    {
        // 450 XP unlocks only the first plane, and the screen starts on the last plane, where the
        // right button is hidden.
        Build(450, 3);
        Assert.False(screen.rightButton.activeSelf);
        // Without payment, unlock-all leaves the unlocks as they are and the store prints an
        // unpaid purchase.
        screen.UnlockAllBusClick();
        Assert.Equal(1, Unlocked());
        Assert.Contains("Store: purchase com.example.game.unlock_all unpaid", console.ToString());
        screen.WatchAdButtonClick();
        Assert.Equal("550", screen.XPText.text);
        // With paysInTest set, the next purchase succeeds: all three bits are set and the lock
        // image hides.
        AndroidInAppPurchases.paysInTest = true;
        screen.UnlockAllBusClick();
        Assert.Equal(7, Unlocked());
        Assert.False(screen.lockedImg.activeSelf);
    }
}

public class LevelCompleteTests : EngineTest
{
    GameCompleteScript dialog;

    /// <summary>
    /// Activates the dialog only after the level prefs are set, so that its first active frame
    /// reads them; audio names the level's own sound object.
    /// </summary>
    void Show(string level, int selected, int unlocked, string audio = "Audio")
    {
        Load(level, () =>
        {
            foreach (string name in new[] { "TimerImage", "GamePlayMusic", "Next" }) Make(name);
            // The name in audio appears twice in this list, so the second pass finds the object
            // made by the first and gives it a second AudioSource; the tests then check that every
            // source on it is silenced.
            foreach (string name in new[] { "Siren", "buttonclick", audio, audio }) (GameObject.Find(name) ?? Make(name)).AddComponent<AudioSource>().Play();
            dialog = Make<GameCompleteScript>("Dialog");
            dialog.gameObject.AddComponent<AudioSource>();
            dialog.gameObject.SetActive(false);
        });
        PlayerPrefs.SetInt("Selected Level", selected);
        PlayerPrefs.SetInt("Levels Unlocked", unlocked);
        PlayerPrefs.SetInt("Checkpoint", 5);
        dialog.gameObject.SetActive(true);
        Engine.Frame();
    }

    [Fact]
    public void ShowingTheDialogUnlocksTheNextLevelSilencesTheLevelAndShowsAnAd()
    {
        // On the highest unlocked level (3 of 3), the dialog raises Levels Unlocked to 4, resets
        // Checkpoint from 5 to 0, sets isGameOver and removes or stops the level's sounds while
        // playing its own.
        Show("Level3", 3, 3);
        Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.True(GameConstants.isGameOver && dialog.audio.isPlaying && GameObject.Find("Next"));
        Assert.False(GameObject.Find("TimerImage") || GameObject.Find("Audio") || GameObject.Find("GamePlayMusic") || GameObject.Find("Siren").audio.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
        // The interstitial is expected between 1.9 and 2.1 seconds after the dialog shows.
        Engine.Run(1.9f);
        Assert.DoesNotContain("interstitial", console.ToString());
        Engine.Run(0.2f);
        Assert.Contains("Ads: interstitial GamePlay1", console.ToString());

        dialog.InviteFriendsButtonClick();
        // Both network callbacks are expected to print an ads init line, the failure one with
        // null; the invite text is matched only at the end of its line.
        dialog.NetworkCallSuccess("config");
        dialog.NetworkCallFailure("timeout");
        Assert.EndsWith(": I am playing this game. You should also try it. Download Now.\nAds: init config\nAds: init null\n", console.ToString());

        dialog.NextButtonClick();
        LeavesThroughLoadingTo("Level4");
    }

    [Fact]
    public void OnlyTheHighestLevelBelowTenUnlocksTheNextThePropellerIsSilencedAndTheAdsAlternate()
    {
        // Level 2 with 3 unlocked is below the highest level, so the count stays 3.
        Show("Level2", 2, 3, "AircraftPropeller");
        Assert.Equal(3, PlayerPrefs.GetInt("Levels Unlocked"));
        foreach (AudioSource source in GameObject.Find("AircraftPropeller").GetComponents<AudioSource>()) Assert.False(source.enabled);
        Engine.Run(2.1f);
        // On Level10 the count stays at 10 and the Next object is removed.
        Show("Level10", 10, 10);
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.Null(GameObject.Find("Next"));
        Engine.Run(2.1f);
        // Expects GamePlay1 from the first dialog and then plain GamePlay from the second; [^$] is
        // a character class that matches any character but a dollar sign, not an end anchor.
        Assert.Matches("interstitial GamePlay1\n[^$]*interstitial GamePlay\n", console.ToString());
    }

    [Theory]
    [InlineData("Level4", "level4")]
    [InlineData("Level5", "level5")]
    [InlineData("Level10", "level10")]
    public void RestartAndMainMenuSetTheOneShotFlagBackAndLeaveThroughLoading(string level, string flag)
    {
        Show(level, 1, 1);
        foreach (bool restart in new[] { true, false })
        {
            // Before each click the flag is cleared and timeScale halved, so that click alone must
            // set the flag back to true and timeScale back to 1.
            typeof(GameConstants).GetField(flag).SetValue(null, false);
            Time.timeScale = 0.5f;
            if (restart) dialog.RestartButtonClick(); else dialog.MainMenuButtonClick();
            Assert.True((bool)typeof(GameConstants).GetField(flag).GetValue(null) && Time.timeScale == 1);
            Assert.Equal(restart ? level : "MainMenu", PlayerPrefs.GetString("NextScene"));
        }
        LeavesThroughLoadingTo("MainMenu");
    }
}

public class PauseTests : EngineTest
{
    [Fact]
    public void ThePausePanelPausesWithAnAdUnlessAdsAreOffSwapsTheSoundsAndLeavesThroughLoading()
    {
        PauseScript pause = null;
        Load("Level6", () =>
        {
            pause = Make<PauseScript>("PausePanel");
            MakeFields(pause, name => true);
        });
        AudioSource siren = Make<AudioSource>("Siren");
        var plane = Make<UnitySampleAssets.Vehicles.Aeroplane.AeroplaneController>("AircraftPropeller");
        Make<AudioSource>("buttonclick");
        pause.PauseButtonClick();
        // Pausing sets timeScale to 0.000001 rather than 0 and hides the timebar; with the Ads
        // pref unset, an interstitial tagged Pause is shown.
        Assert.True(Time.timeScale == 0.000001f && !pause.timebar.activeSelf);
        Assert.Contains("Ads: interstitial Pause", console.ToString());

        pause.SirenOnButtonClick();
        Assert.True(siren.isPlaying && pause.SirenOff.activeSelf && pause.lights.activeSelf && !pause.SirenOn.activeSelf);
        pause.SirenOffButtonClick();
        Assert.False(siren.isPlaying || pause.SirenOff.activeSelf || pause.lights.activeSelf || !pause.SirenOn.activeSelf);
        pause.EngineStopButtonClick();
        // The test expects IsEngineStop to be false after the stop click and true after the start
        // click.
        Assert.False(plane.IsEngineStop || pause.EngineStop.activeSelf || !pause.EngineStart.activeSelf);
        pause.EngineStartButtonClick();
        Assert.True(plane.IsEngineStop && pause.EngineStop.activeSelf && !pause.EngineStart.activeSelf);
        pause.ResumeButtonClick();
        Assert.True(Time.timeScale == 1 && pause.timebar.activeSelf && !pause.gameObject.activeSelf);

        // The console is cleared so the check below sees only the second pause; Ads set to 1 turns
        // the interstitial off.
        console.GetStringBuilder().Clear();
        PlayerPrefs.SetInt("Ads", 1);
        PlayerPrefs.SetInt("Checkpoint", 3);
        pause.PauseButtonClick();
        Assert.True(pause.gameObject.activeSelf);
        Assert.DoesNotContain("interstitial", console.ToString());
        pause.RestartButtonClick();
        // Restart clears Checkpoint from 3 to 0, restores timeScale and targets the current level.
        Assert.True(PlayerPrefs.GetInt("Checkpoint") == 0 && Time.timeScale == 1);
        Assert.Equal("Level6", PlayerPrefs.GetString("NextScene"));
        pause.MainMenuButtonClick();
        LeavesThroughLoadingTo("MainMenu");
    }
}

public class RateUsTests : EngineTest
{
    [Fact]
    public void LikingItOpensTheStorePageAndTheOtherChoicesStoreZero()
    {
        // The panel sits under Canvas, and the root object carries the sound the click plays.
        RateusScript rate = Make<RateusScript>("RatePanel", Make("Canvas"));
        rate.transform.root.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        rate.likeItButton_OnClickListener();
        // Liking stores rateus as 1, hides the panel, plays the click sound and opens the store
        // page.
        Assert.True(PlayerPrefs.GetInt("rateus") == 1 && !rate.gameObject.activeSelf && rate.transform.root.gameObject.audio.isPlaying);
        Assert.Contains("OpenURL market://details?id=com.example.game", console.ToString());

        rate.notNowButton_OnClickListener();
        // Not now and the bug report both store 0, the bug report even after rateus was set back
        // to 1, and it is expected to call the Android email activity with the feedback details.
        Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
        PlayerPrefs.SetInt("rateus", 1);
        rate.bugButton_OnClickListener();
        Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
        Assert.Contains("Android com.oas.emailcompose.EmailActivity.sendEmail(Feedback, com.example.game, 1.0, feedback@studio.example)", console.ToString());
    }
}
