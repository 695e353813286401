/*
 * Covers scene-level scripts: the loading screen and its dots, the water trigger that ends the
 * game, the countdown and stopwatch timers, the camera switch button, plane selection per level,
 * the mission intro text, the cutscene timelines, the truck that stops for the current bus, and
 * the Utils screen scaling. Each test builds only the objects a script reads, often writing
 * PlayerPrefs first, then runs frames or time and asserts on active flags, text and positions.
 * Start is the shared helper that builds and starts a countdown with a given number of seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void EnableScriptLoadsTheNextSceneFourSecondsLater()
    {
        // The scene loaded at the end of this test is the one stored under NextScene here.
        PlayerPrefs.SetString("NextScene", "Level3");
        GameObject loader = Make("Loader");
        loader.tag = "Loading";
        // The Loading-tagged loader starts with its LoadingScript disabled, and nothing loads
        // until dots.enableScript is called.
        loader.AddComponent<LoadingScript>().enabled = false;
        loadAnimScript dots = Make<loadAnimScript>("Dots");
        dots.dots = new[] { Make("Dot1", null, false), Make("Dot2", null, false), Make("Dot3", null, false) };
        unCheckLoading panel = Make<unCheckLoading>("Panel");
        panel.load = Make("Load");

        Engine.Run(1);
        // runAnimation is called directly rather than through its timing. Four steps over three
        // dots end with only the first one lit.
        for (int i = 0; i < 4; i++) dots.runAnimation();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(dots.dots, d => d.activeSelf));

        dots.enableScript();
        // At 3.9 s no level has loaded and panel.load is off. Another 0.2 s crosses the
        // four-second mark, and Level3 loads.
        Engine.Run(3.9f);
        Assert.True(Application.loadedLevelName == "" && !panel.load.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("Level3", Application.loadedLevelName);
    }

    [Fact]
    public void ACarEnteringTheWaterSplashesStopsTheCameraAndSoundsThenGameOver()
    {
        CollisiionDetection water = Make<CollisiionDetection>("Water");
        MakeFields(water, name => name != "GameOverDialog");
        water.mainCamera.name = "Main Camera";
        SmoothFollow follow = water.mainCamera.AddComponent<SmoothFollow>();
        // Both the camera's own sound and BusReverseSound are started, so the test can see the
        // trigger stop them.
        AudioSource[] sounds = { water.mainCamera.AddComponent<AudioSource>(), Make<AudioSource>("BusReverseSound") };
        foreach (AudioSource s in sounds) s.Play();
        Make("playerdot");
        Collider car = Make<Collider>("Car");
        car.tag = "Car";
        // The splash clone is expected at exactly this car position.
        car.transform.position = new Vector3(4, -1, 9);

        start = Time.timeSinceLevelLoad;
        water.SendMessage("OnTriggerEnter", car);
        Assert.Equal(new Vector3(4, -1, 9), GameObject.Find("WaterSplash(Clone)").transform.position);
        // Find returning null shows that the playerdot marker was removed as well.
        Assert.False(follow.enabled || sounds[0].isPlaying || sounds[1].isPlaying || GameObject.Find("playerdot"));
        Within(2, water.GameOverDialog);
        Assert.DoesNotContain("Error", console.ToString());
    }

    /// <summary>
    /// Writes Level Time before creating the TimerScript. It then builds the game-over dialog with
    /// Title as child 0 and the Reason image as child 1, runs a frame, calls timeOn, and runs one
    /// more frame before returning.
    /// </summary>
    TimerScript Start(int levelTime)
    {
        PlayerPrefs.SetInt("Level Time", levelTime);
        TimerScript timer = Make<TimerScript>("Timer");
        timer.timerText = Make<Text>("TimerText");
        timer.gameOverDialog = Make("GameOver", null, false);
        Make("Title", timer.gameOverDialog);
        Make<Image>("Reason", timer.gameOverDialog);
        timer.timeUp = new Sprite();
        Engine.Frame();
        timer.timeOn();
        Engine.Frame();
        return timer;
    }

    [Fact]
    public void TheCountdownTicksEachSecondAndShowsTimeUpAtZero()
    {
        TimerScript timer = Start(126);
        // 126 seconds already shows 2:05 after Start, so one second has been counted off by then.
        // One more second gives 2:04.
        Assert.Equal("2:05", timer.timerText.text);
        Engine.Run(1);
        Assert.Equal("2:04", timer.timerText.text);
        timer = Start(2);
        Engine.Run(1);
        Assert.True(timer.gameOverDialog.activeSelf);
        // Child 1 is the Reason image, which receives the timeUp sprite once the count reaches
        // zero.
        Assert.Same(timer.timeUp, timer.gameOverDialog.transform.GetChild(1).GetComponent<Image>().sprite);

        timer = Start(2);
        // After hideTimer the two-second countdown never opens the dialog, and the timer object
        // itself ends up inactive.
        timer.hideTimer();
        Engine.Run(3);
        Assert.False(timer.gameObject.activeSelf || timer.gameOverDialog.activeSelf);
    }

    [Fact]
    public void TheStopwatchLeavesPausesOutTogglesOncePerDurationAndResetsPastItsBounds()
    {
        Timer watch = Make<Timer>("Watch");
        Engine.Frame();
        // With a 2 s duration, Toggle is false at 1 s and true once at 2.05 s, then false again on
        // the very next call.
        watch.SetTimeDuration(2);
        Engine.Run(1);
        Assert.False(watch.Toggle());
        Engine.Run(1.05f);
        Assert.True(watch.Toggle());
        Assert.False(watch.Toggle());
        // The 3 paused seconds are left out, so elapsed is 1 + 1.05 + 0.5 = 2.55.
        watch.pause();
        Engine.Run(3);
        watch.resume();
        Engine.Run(0.5f);
        Assert.InRange(watch.GetElapsedSeconds(), 2.5f, 2.6f);

        // Start restarts the count. After 3 s, Increment(1) gives 2, so Increment subtracts.
        // Increment(5) would go to -3 and resets to 0. Decrement(1) gives 1, and Decrement(60)
        // would reach 61 and resets to 0.
        watch.Start();
        Engine.Run(3);
        watch.Increment(1);
        Assert.Equal(2, watch.GetElapsedSeconds(), 1);
        watch.Increment(5);
        Assert.Equal(0, watch.GetElapsedSeconds(), 3);
        watch.Decrement(1);
        Assert.Equal(1, watch.GetElapsedSeconds(), 3);
        watch.Decrement(60);
        Assert.Equal(0, watch.GetElapsedSeconds(), 3);
    }

    [Fact]
    public void AClickOnTheButtonTogglesTheInsideCameraAndItsSprite()
    {
        Camera upper = Make<Camera>("Upper");
        upper.tag = "MainCamera";
        upper.transform.position = new Vector3(0, 0, -10);
        GameObject inside = Make("Inside");
        inside.tag = "innerCamera";
        CameraSwitchScript button = Make<CameraSwitchScript>("CameraButton");
        button.gameObject.AddComponent<Collider>();
        button.gameObject.AddComponent<AudioSource>();
        Sprite first = button.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
        button.cam2 = new Sprite();
        Engine.Frame();
        // Each tuple is a click's x position and the expected state afterwards. The first click at
        // x=400 turns the inner camera on and swaps in cam2. A click at x=0 changes nothing. The
        // next click at x=400 turns the camera off and restores the first sprite.
        foreach (var (x, on) in new[] { (400f, true), (0f, true), (400f, false) })
        {
            Input.mousePosition = new Vector3(x, 240, 0);
            // Each click is a frame with the button held followed by a frame with it released.
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.SetMouseButton(0, false);
            Engine.Frame();
            Assert.Equal(on, inside.activeSelf);
            Assert.Same(on ? button.cam2 : first, button.GetComponent<SpriteRenderer>().sprite);
        }
    }

    [Fact]
    public void TheSelectedPlaneIsShownOutsideLevel1Only()
    {
        // Each tuple is the level, the Selected Bus pref and the number of the plane expected to
        // show, with 0 for none. Level2 with 2 shows Plane2. Level3 with 5 matches no plane.
        // Level1 shows none even with 3.
        foreach (var (level, selected, shown) in new[] { ("Level2", 2, 2), ("Level3", 5, 0), ("Level1", 3, 0) })
        {
            SelectedBus planes = null;
            PlayerPrefs.SetInt("Selected Bus", selected);
            Load(level, () =>
            {
                planes = Make<SelectedBus>("Planes");
                MakeFields(planes, name => false);
            });
            // shown is compared with 1, 2 and 3 to build the expected active flags for Plane1 to
            // Plane3.
            Assert.Equal(new[] { shown == 1, shown == 2, shown == 3 }, new[] { planes.Plane1.activeSelf, planes.Plane2.activeSelf, planes.Plane3.activeSelf });
        }
    }

    [Theory]
    [InlineData("AlpsForklift", true)]
    [InlineData("Level1", false)]
    public void TheMissionTextTypesOutThenShowsTheControls(string level, bool forkMode)
    {
        TextAnimation intro = null;
        Load(level, () =>
        {
            intro = Make<TextAnimation>("Intro");
            intro.gameObject.AddComponent<AudioSource>();
            MakeFields(intro, name => name == "Obj" || name == "TextGUI");
            intro.MyText = Make<Text>("MissionText");
            intro.arr = "Go!";
        });
        Engine.Run(0.15f);
        // After 0.15 s, two of the three characters of "Go!" have been typed.
        Assert.Equal("Go", intro.MyText.text);
        Within(2.3f, intro.Race);
        // By the time Race is active, within 2.3 s, the control buttons are on and the mission
        // text objects are off.
        Assert.True(intro.Brake.activeSelf && intro.Left.activeSelf && intro.Right.activeSelf && intro.HB.activeSelf);
        Assert.False(intro.Obj.activeSelf || intro.TextGUI.activeSelf);
        // Only the AlpsForklift level turns on the forklift mode object.
        Assert.Equal(forkMode, intro.FL_Mode.activeSelf);
    }

    [Fact]
    public void TheCutscenesRunTheirTimelines()
    {
        planecrashed crash = Make<planecrashed>("Crash");
        MakeFields(crash, name => name == "planeO");
        planecrashed1 shooting = Make<planecrashed1>("Shooting");
        MakeFields(shooting, name => name != "missionDailoges");
        // Each person needs an Animation, because the test checks which clips are playing.
        foreach (GameObject person in new[] { shooting.kilperson, shooting.person1, shooting.person2 }) person.AddComponent<Animation>();
        Make("Spark").tag = "bulletSpark";
        Make("Spark1").tag = "bulletSpark1";
        movemwnt1 first = Make<movemwnt1>("First");
        first.Target = Make("Target").transform;
        first.Target.position = new Vector3(0, 0, 100);
        first.missionD = Make("MissionDialog", null, false).transform;
        movemwnt2 second = Make<movemwnt2>("Second");
        second.Target = first.Target;

        Engine.Run(1);
        Assert.Equal(17, second.transform.position.z, 3);
        Engine.Run(1);
        Assert.True(shooting.kilperson.animation.IsPlaying("death") && shooting.person1.animation.IsPlaying("IDLE"));
        // After 2 s nothing tagged bulletSpark1 remains.
        Assert.Null(GameObject.FindWithTag("bulletSpark1"));
        Within(3.2f, crash.blast);
        Assert.True(crash.planeP.activeSelf && !crash.planeO.activeSelf && first.gameObject.activeSelf);
        Within(3.4f, first.missionD.gameObject);
        // The first mover heads toward the target at z=100 at 7 units per second, so at 3.4 s it
        // is near z=23.8, compared to zero decimals.
        Assert.Equal(7 * 3.4f, first.transform.position.z, 0);
        Within(3.7f, shooting.missionDailoges);
        Within(4.2f, crash.missionDailoges);
        Engine.Run(4.5f);
        // Another 4.5 s deactivates the first mover and both bystanders.
        Assert.False(first.gameObject.activeSelf || shooting.person1.activeSelf || shooting.person2.activeSelf);
    }

    [Fact]
    public void TheTruckStopsOnceWhenTheCurrentBusComesNear()
    {
        GameObject bus = Make("Bus", null, false);
        Make<CArs>("CarDistance").cars = new[] { Make("OldBus", null, false), bus };
        carCollisionChecking truck = Make<carCollisionChecking>("Truck");
        SWS.splineMove spline = truck.gameObject.AddComponent<SWS.splineMove>();
        truck.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        bus.transform.position = new Vector3(0, 0, 25);
        // The bus is inactive for the first second and then sits at z=25, and the truck keeps
        // moving. At z=15 its spline is disabled and paused and its rigidbody is no longer
        // kinematic, so the stopping distance lies between 15 and 25.
        Engine.Run(1);
        bus.SetActive(true);
        Engine.Run(1);
        Assert.True(spline.enabled && truck.rigidbody.isKinematic);
        bus.transform.position = new Vector3(0, 0, 15);
        Engine.Run(1);
        Assert.False(spline.enabled || truck.rigidbody.isKinematic || !spline.paused);
        // Setting the rigidbody back to kinematic and running another second shows the stop is not
        // applied again.
        truck.rigidbody.isKinematic = true;
        Engine.Run(1);
        Assert.True(truck.rigidbody.isKinematic);
    }

    [Fact]
    public void UtilsMapsDesignCoordinatesToTheScreenAndReadsTheBackKey()
    {
        Screen.width = 1600;
        Screen.height = 960;
        // On this 1600×960 screen each result is twice its input. For example, getX(400) gives 800
        // and percY(60) gives 120.
        Assert.Equal(new[] { 800f, 480f, 200f, 120f }, new[] { Utils.getX(400), Utils.getY(240), Utils.percX(100), Utils.percY(60) });
        Input.SetKey(KeyCode.Escape, true);
        Assert.True(new Utils().isBackKeyPressed());
        Engine.Frame();
        // Escape is still held, yet a frame later the check is false, so it reports only the frame
        // in which the key was pressed.
        Assert.False(new Utils().isBackKeyPressed());
    }
}
