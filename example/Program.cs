// The start: plays the host's part for Level1 through the game's scripts, parks the bus, completes
// the level, clicks Next and runs the loading screen until Level2 is loaded.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// New objects join the current scene at once and start active; setting transform.parent keeps
    /// the child's world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>
    /// Builder for Level1, run by the load step of Engine.Frame after the old scene's objects are
    /// cleared; objects switched off here get no Awake, Start or Update and cannot be found by name
    /// until they are shown.
    /// </summary>
    static void BuildLevel1()
    {
        GameObject body = Make("Bus");
        body.AddComponent<Rigidbody>();
        GameObject car = Make("CarCollider", Make("Chassis", body));
        car.tag = "Car";
        car.AddComponent<Collider>();
        Make("TrailerColliders");
        Make("Spot1", GameObject.Find("TrailerColliders"));
        Make("ParkingFiller").AddComponent<Image>().fillAmount = 0;
        Make("GamePlayMusic");
        Make("Siren").AddComponent<AudioSource>();
        Make("buttonclick").AddComponent<AudioSource>();

        GameObject timer = Make("TimerImage");
        TimerScript countdown = timer.AddComponent<TimerScript>();
        countdown.timerText = Make("TimerText", timer).AddComponent<Text>();
        countdown.gameOverDialog = Make("GameOverDialog");
        countdown.gameOverDialog.SetActive(false);

        GameObject dialog = Make("LevelCompleteDialog");
        dialog.AddComponent<AudioSource>();
        dialog.AddComponent<GameCompleteScript>();
        Make("Next", dialog);
        dialog.SetActive(false);

        CarColliderScript trigger = Make("ParkingTrigger").AddComponent<CarColliderScript>();
        trigger.bus = body.transform;
        trigger.bus1 = body;
        trigger.controls = Make("Controls");
        trigger.levelCompleteDialog = dialog;
    }

    static void BuildLoading()
    {
        GameObject loader = Make("Loader");
        loader.tag = "Loading";
        // Disabled, so Frame gives it Awake but no Start or Update until its enabled flag is set.
        loader.AddComponent<LoadingScript>().enabled = false;
        loadAnimScript anim = Make("LoadingDots").AddComponent<loadAnimScript>();
        anim.dots = new[] { Make("Dot1"), Make("Dot2"), Make("Dot3") };
        foreach (GameObject dot in anim.dots) dot.SetActive(false);
    }

    static void Main()
    {
        // Registration order sets Application.loadedLevel (Level1 is 0, Loading is 1); a scene
        // without a builder still loads, empty, under its name.
        Engine.AddScene("Level1", BuildLevel1);
        Engine.AddScene("Loading", BuildLoading);
        PlayerPrefs.SetInt("Selected Level", 1);
        PlayerPrefs.SetInt("Level Time", 90);

        // LoadLevel only marks the load as pending; the next Frame builds Level1 and then runs its
        // Awake, Start and Update in that same frame.
        Application.LoadLevel("Level1");
        Engine.Frame();
        Image gauge = GameObject.Find("ParkingFiller").GetComponent<Image>();
        TimerScript countdown = GameObject.FindObjectOfType<TimerScript>();
        // Reached through the trigger's field, since Find skips the inactive dialog.
        GameObject dialog = GameObject.FindObjectOfType<CarColliderScript>().levelCompleteDialog;
        Console.WriteLine("== " + Application.loadedLevelName + " loaded; countdown on");
        countdown.timeOn();

        Collider car = GameObject.FindWithTag("Car").collider;
        GameObject spot = GameObject.Find("Spot1");
        // Plays the physics engine's part by sending OnTriggerStay each frame; the loop ends only
        // once the gauge object is switched off.
        while (gauge.gameObject.activeSelf)
        {
            GameObject.Find("ParkingTrigger").SendMessage("OnTriggerStay", car);
            Engine.Frame();
        }
        // Counts scaled seconds since Level1 loaded: 150 frames of 1/60 s print 2.5.
        Console.WriteLine("== gauge full after " + Time.timeSinceLevelLoad.ToString("0.0") + " s: spot shown " + spot.activeSelf
            + ", bus frozen " + car.transform.root.rigidbody.isKinematic + ", countdown " + countdown.timerText.text);

        while (!dialog.activeSelf) Engine.Frame();
        // A dialog switched on after a frame's Awake and Start have passed gets them in this next
        // frame.
        Engine.Frame();
        Console.WriteLine("== dialog shown: " + dialog.name + "; Levels Unlocked " + PlayerPrefs.GetInt("Levels Unlocked"));

        // Called directly in place of a click; the next Frame carries out any scene load it
        // requested.
        dialog.GetComponent<GameCompleteScript>().NextButtonClick();
        Engine.Frame();
        Console.WriteLine("== " + Application.loadedLevelName + " loaded; NextScene " + PlayerPrefs.GetString("NextScene"));

        loadAnimScript anim = GameObject.FindObjectOfType<loadAnimScript>();
        anim.runAnimation();
        anim.enableScript();
        while (Application.loadedLevelName == "Loading") Engine.Frame();
        // An async load waits in pendingAsync until allowSceneActivation is true, so the loop
        // above can span several frames.
        Console.WriteLine("== " + Application.loadedLevelName + " loaded");
    }
}
