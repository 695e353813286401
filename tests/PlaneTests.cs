/*
 * Exercises the plane's collision and trigger handling across levels. Each test builds a scene of
 * named objects, delivers Unity messages to the plane with SendMessage, advances engine time, and
 * then checks dialogs, audio, the rigidbody and the camera rig. Build is the setup every test
 * calls first. Send records start so that later timing checks such as RunTo(start + ...) count
 * from the message, not from the level load. The cases cover landing on the parking spot, crashes
 * on and off the road, the Level3 sky-dive sequence, the passenger levels, and lingering inside
 * another trigger.
 */
using System.Linq;
using UnityEngine;
using UnitySampleAssets.Cameras;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class PlaneTests : EngineTest
{
    /// <summary>
    /// Every Build creates these as bare objects, and tests later look some of them up by name with
    /// GameObject.Find, such as "Plane Data" in the passenger test.
    /// </summary>
    static readonly string[] named = { "GamePlayMusic", "point", "arrow", "Plane Data", "Cargo_Plane", "AircraftWingsPropeller", "playerdot", "Canvas" };
    PlaneCollisionDetection plane;
    Collider spot;
    CameraRig rig;

    void Build(string level)
    {
        Load(level, () =>
        {
            foreach (string name in named) Make(name);
            // The tests read isPlaying on these after looking them up by name, so each one needs
            // an AudioSource.
            foreach (string name in new[] { "Blast", "SkyDive1", "SkyDive2", "SkyDive3" }) Make<AudioSource>(name);
            rig = Make<CameraRig>("Propellor Plane Camera Rig");
            spot = Make<Collider>("ParkingSpot");
            // The later pose check keeps the position (3, 1, 7) but expects the rotation (0, 120,
            // 0), so the yaw of 120 is the only angle that survives from these values.
            spot.transform.localPosition = new Vector3(3, 1, 7);
            spot.transform.localEulerAngles = new Vector3(10, 120, 5);
            plane = Make<PlaneCollisionDetection>("Plane");
            plane.gameObject.AddComponent<Rigidbody>();
            MakeFields(plane, name => false);
            // The landing test reads the gameFailorComplete flag from this ButtonHandler.
            plane.leftButtonHandler.AddComponent<ButtonHandler>();
        });
    }

    void Send(string message, object value)
    {
        start = Time.timeSinceLevelLoad;
        plane.SendMessage(message, value);
    }

    [Fact]
    public void LandingOnTheParkingSpotFreezesThePlaneAndCompletesTheLevel()
    {
        Build("Level1");
        // The plane starts tilted so that the pose assertion can show the landing replaced this
        // rotation.
        plane.transform.eulerAngles = new Vector3(20, 30, 40);
        Send("OnTriggerEnter", spot);
        Assert.True(plane.leftButtonHandler.GetComponent<ButtonHandler>().gameFailorComplete && plane.rigidbody.isKinematic);
        // Unity's Vector3.ToString prints one decimal place, which is why the expected text reads
        // "3.0" rather than "3".
        Assert.Equal("(3.0, 1.0, 7.0) (0.0, 120.0, 0.0)", plane.transform.localPosition + " " + plane.transform.localEulerAngles);
        Within(1, plane.levelCompleteAnimation);
        Within(4.5f, plane.levelCompleteDialog);
        Assert.DoesNotContain("Error", console.ToString());
    }

    [Fact]
    public void AHitOnAnythingButTheRoadFailsASecondLaterAndTheOceanTellsTheCameraRig()
    {
        Build("Level1");
        Collider road = Make<Collider>("Road");
        road.tag = "Road";
        // The road hit goes through SendMessage directly and not Send, and two seconds then pass
        // with no fail dialog, so a Road-tagged collision does not fail the level.
        plane.SendMessage("OnCollisionEnter", new Collision(road));
        Engine.Run(2);
        Assert.False(plane.levelFailDialog.activeSelf);
        // Send stamps start at this point, so the one-second fail window is counted from the tree
        // hit.
        Send("OnCollisionEnter", new Collision(Make<Collider>("Tree")));
        Assert.True(GameObject.Find("Blast").audio.isPlaying);
        Within(1, plane.levelFailDialog);

        // A fresh Build gives a new plane and rig for the ocean case, which has a shorter 0.75
        // second window.
        Build("Level1");
        Send("OnTriggerEnter", Make<Collider>("OceanWater"));
        Assert.False(rig.enabled);
        Within(0.75f, plane.levelFailDialog);
    }

    [Fact]
    public void Level3RunsTheSkyDiveTimeline()
    {
        Build("Level3");
        Send("OnTriggerEnter", spot);
        // The sky-dive clip and object are checked only after one frame has run.
        Engine.Frame();
        AudioSource[] dives = new[] { "SkyDive1", "SkyDive2", "SkyDive3" }.Select(name => GameObject.Find(name).audio).ToArray();
        Assert.True(dives[1].isPlaying && plane.SkyDiving.activeSelf);
        Assert.Equal(new Vector3(3, 1, 7), plane.SkyDiving.transform.localPosition);
        // At 2.05 s after landing, SkyDive3 has taken over from SkyDive2. By 3.85 s SkyDive1 is
        // playing.
        RunTo(start + 2.05f);
        Assert.True(dives[2].isPlaying && !dives[1].isPlaying && !dives[0].isPlaying);
        RunTo(start + 3.85f);
        Assert.True(dives[0].isPlaying);
        Within(8, plane.canvas);
        Within(8.5f, plane.levelCompleteDialog);
    }

    [Theory]
    [InlineData("Level4", true)]
    [InlineData("Level7", false)]
    [InlineData("Level10", false)]
    public void PassengerLevelsHandTheGatesTheirVehicle(string level, bool car)
    {
        // With Level4 the car gate is expected to open, and with Level7 and Level10 the bus gate.
        Build(level);
        Make("CarBody").tag = "Car";
        GameObject bus = Make("BusBody");
        bus.transform.position = new Vector3(0, 0, 100);
        // The current bus sits at z=100 and its gate at z=95, with a range of 10. The car body
        // stays at the origin, 5 units from the car gate at x=5.
        Make<CArs>("CarDistance").cars = new[] { Make("OldBus", null, false), bus };
        plane.gates = new[] { Make("CarGate"), Make("BusGate") };
        plane.gates[0].transform.position = new Vector3(5, 0, 0);
        plane.gates[1].transform.position = new Vector3(0, 0, 95);
        foreach (GameObject gate in plane.gates)
        {
            gate.AddComponent<Animator>();
            gate.AddComponent<isInRange>().range = 10;
        }

        Send("OnTriggerEnter", spot);
        Within(1, plane.levelCompleteAnimation);
        Within(5, plane.DropPassenger);
        Engine.Frame();
        // The expected flags are {car, !car}. For Level4 the car gate's animator gets isInRange
        // true and the bus gate's gets false, and the other levels reverse this.
        Assert.Equal(new[] { car, !car }, plane.gates.Select(gate => gate.GetComponent<Animator>().GetBool("isInRange")));
        // Passenger levels skip the complete dialog, and by this point Plane Data can no longer be
        // found.
        Assert.False(plane.levelCompleteDialog.activeSelf || GameObject.Find("Plane Data"));
    }

    [Fact]
    public void TwoSecondsInsideAnotherTriggerExplodeOnceAndFailAndLeavingRestartsTheCount()
    {
        Build("Level1");
        Collider cloud = Make<Collider>("Cloud");
        // Each pass stays in the cloud for 100 frames and then leaves. The null entry makes the
        // third pass stay, so its frames carry on into the 30 below.
        foreach (string leave in new[] { "OnTriggerExit", "OnCollisionExit", null })
        {
            start = Time.timeSinceLevelLoad;
            for (int i = 0; i < 100; i++)
            {
                plane.SendMessage("OnTriggerStay", cloud);
                Engine.Frame();
            }
            if (leave != null) plane.SendMessage(leave, leave == "OnTriggerExit" ? (object)cloud : new Collision(cloud));
        }
        // After 300 frames of staying with exits in between, nothing has been parented yet,
        // because each exit restarted the count.
        Assert.Equal(0, plane.transform.childCount);
        for (int i = 0; i < 30; i++)
        {
            plane.SendMessage("OnTriggerStay", cloud);
            Engine.Frame();
        }
        // Assert.Single also shows that the explosion was spawned once.
        Assert.Equal("explosion(Clone)", Assert.Single(plane.transform.children).name);
        Within(4, plane.levelFailDialog);
    }
}
