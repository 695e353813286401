using GSSAndroidInApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaneSelectionTests : EngineTest
{
    BusSelectionScript screen;

    void Build(int xp, int selected)
    {
        PlayerPrefs.SetInt("XP", xp);
        PlayerPrefs.SetInt("Selected Bus", selected);
        screen = Make<BusSelectionScript>("Screen");
        screen.gameObject.AddComponent<AudioSource>();
        screen.buses = Make("Buses");
        for (int i = 1; i <= 3; i++) Make("Plane" + i, screen.buses);
        screen.rightButton = Make("Right");
        screen.leftButton = Make("Left");
        screen.unlockAllButton = Make("UnlockAll");
        screen.watchVideoButton = Make("WatchVideo", null, false);
        screen.lockedImg = Make("Locked");
        screen.XPText = Make<Text>("XP");
        screen.costText = Make<Text>("Cost");
        screen.cost = new[] { 0, 500, 2000 };
        Engine.Frame();
    }

    [Fact]
    public void TheCarouselShowsUnlockedPlanesAndTheCostOfLockedOnes()
    {
        Build(1600, 1);
        Assert.Equal("1,600", screen.XPText.text);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefs.GetInt("Bus1"), PlayerPrefs.GetInt("Bus2"), PlayerPrefs.GetInt("Bus3") });
        Assert.False(screen.leftButton.activeSelf);
        Assert.True(screen.watchVideoButton.activeSelf);

        screen.RightNavButton_OnClick();
        screen.RightNavButton_OnClick();
        Engine.Run(0.7f);
        Assert.Equal(-155 * 0.7f / 0.8f, screen.buses.transform.position.x, 0);
        screen.RightNavButton_OnClick();
        Engine.Run(0.2f);
        Assert.Equal(-155, screen.buses.transform.position.x, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("Selected Bus"));
        Assert.True(screen.leftButton.activeSelf);

        screen.RightNavButton_OnClick();
        Engine.Run(1);
        Assert.Equal(-310, screen.buses.transform.position.x, 3);
        Assert.False(screen.rightButton.activeSelf);
        Assert.True(screen.lockedImg.activeSelf);
        Assert.Equal("You need 2,000XP to unlock this Plane", screen.costText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Selected Bus"));

        screen.BackButtonClick();
        Engine.Frame();
        Assert.Equal("MainMenu", PlayerPrefs.GetString("NextScene"));
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void StartingOnTheLastPlaneHidesTheRightButtonAndSlidesThere()
    {
        Build(0, 3);
        Assert.False(screen.rightButton.activeSelf);
        Engine.Run(1);
        Assert.Equal(-310, screen.buses.transform.position.x, 3);
        screen.LeftNavButton_OnClick();
        Assert.True(screen.rightButton.activeSelf);
    }

    [Fact]
    public void UnlockAllUnlocksNothingUnpaidAndEveryPlaneWhenPaid()
    {
        Build(0, 1);
        screen.UnlockAllBusClick();
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2") + PlayerPrefs.GetInt("Bus3"));
        Assert.Contains("Store: purchase com.example.game.unlock_all unpaid", console.ToString());
        AndroidInAppPurchases.paysInTest = true;
        screen.UnlockAllBusClick();
        Assert.Equal(3, PlayerPrefs.GetInt("Bus1") + PlayerPrefs.GetInt("Bus2") + PlayerPrefs.GetInt("Bus3"));
        Assert.False(screen.lockedImg.activeSelf);
    }

    [Fact]
    public void AWatchedVideoAddsAHundredXp()
    {
        Build(450, 1);
        screen.WatchAdButtonClick();
        Assert.Equal(550, PlayerPrefs.GetInt("XP"));
        Assert.Equal("550", screen.XPText.text);
    }
}

public class LevelCompleteTests : EngineTest
{
    GameCompleteScript dialog;

    void Show(string level, int selected, int unlocked, bool withAudio = true)
    {
        Load(level, () =>
        {
            foreach (string name in new[] { "TimerImage", "GamePlayMusic", "Next", withAudio ? "Audio" : "AircraftPropeller" }) Make(name);
            if (!withAudio) for (int i = 0; i < 2; i++) GameObject.Find("AircraftPropeller").AddComponent<AudioSource>();
            foreach (string name in new[] { "Siren", "buttonclick" }) Make<AudioSource>(name).Play();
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
        Show("Level3", 3, 3);
        Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.True(GameConstants.isGameOver && dialog.audio.isPlaying);
        Assert.False(GameObject.Find("TimerImage") || GameObject.Find("Audio") || GameObject.Find("GamePlayMusic"));
        Assert.False(GameObject.Find("Siren").audio.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
        Assert.True(GameObject.Find("Next"));
        Engine.Run(1.9f);
        Assert.DoesNotContain("interstitial", console.ToString());
        Engine.Run(0.2f);
        Assert.Contains("Ads: interstitial GamePlay1", console.ToString());

        dialog.NextButtonClick();
        Engine.Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("Selected Level"));
        Assert.Equal("Level4", PlayerPrefs.GetString("NextScene"));
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelBelowTenUnlocksTheNext()
    {
        Show("Level2", 2, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("Levels Unlocked"));
        Show("Level10", 10, 10);
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.Null(GameObject.Find("Next"));
    }

    [Fact]
    public void WithoutAnAudioObjectThePropellerSoundsAreSilenced()
    {
        Show("Level1", 1, 1, false);
        foreach (AudioSource source in GameObject.Find("AircraftPropeller").GetComponents<AudioSource>()) Assert.False(source.enabled);
    }

    [Fact]
    public void TheAdPlacementsAlternate()
    {
        Show("Level1", 1, 1);
        Engine.Run(2.1f);
        Show("Level1", 1, 1);
        Engine.Run(2.1f);
        string log = console.ToString();
        Assert.True(log.IndexOf("interstitial GamePlay1") < log.IndexOf("interstitial GamePlay\n"));
    }

    [Theory]
    [InlineData("Level4", "level4")]
    [InlineData("Level5", "level8")]
    [InlineData("Level10", "level10")]
    public void RestartAndMainMenuSetTheOneShotFlagBackAndLeaveThroughLoading(string level, string flag)
    {
        foreach (bool restart in new[] { true, false })
        {
            Show(level, 1, 1);
            typeof(GameConstants).GetField(flag).SetValue(null, false);
            Time.timeScale = 0.5f;
            if (restart) dialog.RestartButtonClick(); else dialog.MainMenuButtonClick();
            Assert.True((bool)typeof(GameConstants).GetField(flag).GetValue(null));
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(restart ? level : "MainMenu", PlayerPrefs.GetString("NextScene"));
            Engine.Frame();
            Assert.Equal("Loading", Application.loadedLevelName);
        }
    }

    [Fact]
    public void InviteAndTheNetworkCallbacksReachTheAdSdk()
    {
        Show("Level1", 1, 1);
        dialog.InviteFriendsButtonClick();
        dialog.NetworkCallSuccess("config");
        dialog.NetworkCallFailure("timeout");
        string log = console.ToString();
        Assert.Contains(": I am playing this game. You should also try it. Download Now.", log);
        Assert.Contains("Ads: init config", log);
        Assert.Contains("Ads: init null", log);
    }
}

public class PauseTests : EngineTest
{
    PauseScript pause;

    void Build()
    {
        Load("Level6", () =>
        {
            foreach (string name in new[] { "buttonclick", "Siren" }) Make<AudioSource>(name);
            Make<UnitySampleAssets.Vehicles.Aeroplane.AeroplaneController>("AircraftPropeller");
            pause = Make<PauseScript>("PausePanel");
            MakeFields(pause, name => true);
            pause.gameObject.SetActive(false);
        });
    }

    [Fact]
    public void PauseSlowsTimeAndShowsAnAdThenResumeUndoesIt()
    {
        Build();
        pause.PauseButtonClick();
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.True(pause.gameObject.activeSelf);
        Assert.False(pause.timebar.activeSelf);
        Assert.Contains("Ads: interstitial Pause", console.ToString());

        pause.SirenOnButtonClick();
        Assert.True(GameObject.Find("Siren").audio.isPlaying && pause.SirenOff.activeSelf && pause.lights.activeSelf);
        Assert.False(pause.SirenOn.activeSelf);
        pause.SirenOffButtonClick();
        Assert.False(GameObject.Find("Siren").audio.isPlaying || pause.SirenOff.activeSelf || pause.lights.activeSelf);
        pause.EngineStopButtonClick();
        var plane = GameObject.Find("AircraftPropeller").GetComponent<UnitySampleAssets.Vehicles.Aeroplane.AeroplaneController>();
        Assert.False(plane.IsEngineStop || pause.EngineStop.activeSelf);
        pause.EngineStartButtonClick();
        Assert.True(plane.IsEngineStop && pause.EngineStop.activeSelf);
        Assert.False(pause.EngineStart.activeSelf);

        pause.ResumeButtonClick();
        Assert.Equal(1, Time.timeScale);
        Assert.True(pause.timebar.activeSelf);
        Assert.False(pause.gameObject.activeSelf);
    }

    [Fact]
    public void NoAdWhenAdsAreOffAndBothExitsLeaveThroughLoading()
    {
        Build();
        PlayerPrefs.SetInt("Ads", 1);
        PlayerPrefs.SetInt("Checkpoint", 3);
        pause.PauseButtonClick();
        Assert.DoesNotContain("interstitial", console.ToString());
        pause.RestartButtonClick();
        Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
        Assert.Equal("Level6", PlayerPrefs.GetString("NextScene"));
        Assert.Equal(1, Time.timeScale);
        pause.MainMenuButtonClick();
        Assert.Equal("MainMenu", PlayerPrefs.GetString("NextScene"));
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
    }
}

public class RateUsTests : EngineTest
{
    RateusScript Build()
    {
        RateusScript rate = Make<RateusScript>("RatePanel", Make("Canvas"));
        rate.transform.root.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        return rate;
    }

    [Fact]
    public void LikingItOpensTheStorePage()
    {
        RateusScript rate = Build();
        rate.likeItButton_OnClickListener();
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
        Assert.Contains("OpenURL market://details?id=com.example.game", console.ToString());
        Assert.False(rate.gameObject.activeSelf);
        Assert.True(rate.transform.root.gameObject.audio.isPlaying);
    }

    [Fact]
    public void NotNowAndTheBugReportStoreZeroAndTheBugAsksTheMailPlugin()
    {
        RateusScript rate = Build();
        PlayerPrefs.SetInt("rateus", 1);
        rate.notNowButton_OnClickListener();
        Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
        PlayerPrefs.SetInt("rateus", 1);
        rate.bugButton_OnClickListener();
        Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
        Assert.Contains("Android com.oas.emailcompose.EmailActivity.sendEmail(Feedback, com.example.game, 1.0, feedback@studio.example)", console.ToString());
        Assert.False(rate.gameObject.activeSelf);
    }
}
