using System.Linq;
using UnityEngine;
using UnitySampleAssets.Cameras;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class PlaneTests : EngineTest
{
    static readonly string[] named = { "GamePlayMusic", "point", "arrow", "Plane Data", "Cargo_Plane", "AircraftWingsPropeller", "playerdot", "Canvas" };
    PlaneCollisionDetection plane;
    Collider spot;
    CameraRig rig;

    void Build(string level)
    {
        Load(level, () =>
        {
            foreach (string name in named) Make(name);
            foreach (string name in new[] { "Blast", "SkyDive1", "SkyDive2", "SkyDive3" }) Make<AudioSource>(name);
            rig = Make<CameraRig>("Propellor Plane Camera Rig");
            spot = Make<Collider>("ParkingSpot");
            spot.transform.localPosition = new Vector3(3, 1, 7);
            spot.transform.localEulerAngles = new Vector3(10, 120, 5);
            plane = Make<PlaneCollisionDetection>("Plane");
            plane.gameObject.AddComponent<Rigidbody>();
            plane.leftButtonHandler = Make("LeftButton");
            plane.leftButtonHandler.AddComponent<ButtonHandler>();
            MakeFields(plane, name => false);
            plane.gates = new GameObject[0];
        });
    }

    float start;

    void Send(string message, object value)
    {
        start = Time.timeSinceLevelLoad;
        plane.SendMessage(message, value);
    }

    static void RunTo(float time)
    {
        while (Time.timeSinceLevelLoad < time) Engine.Frame();
    }

    /// <summary>Asserts that the object shows that many seconds after the message sent last.</summary>
    void Within(float seconds, GameObject shown)
    {
        RunTo(start + seconds - 0.05f);
        Assert.False(shown.activeSelf);
        RunTo(start + seconds + 0.05f);
        Assert.True(shown.activeSelf);
    }

    [Fact]
    public void LandingOnTheParkingSpotFreezesThePlaneAndCompletesTheLevel()
    {
        Build("Level1");
        plane.transform.eulerAngles = new Vector3(20, 30, 40);
        Send("OnTriggerEnter", spot);
        Assert.True(plane.leftButtonHandler.GetComponent<ButtonHandler>().gameFailorComplete);
        Assert.True(plane.rigidbody.isKinematic);
        Assert.Equal(new Vector3(3, 1, 7), plane.transform.localPosition);
        Assert.Equal(new Vector3(0, 120, 0).ToString(), plane.transform.localEulerAngles.ToString());
        Assert.False(GameObject.Find("point") || GameObject.Find("arrow"));
        Within(1, plane.levelCompleteAnimation);
        Within(4.5f, plane.levelCompleteDialog);
        Assert.False(plane.levelFailDialog.activeSelf);
        Assert.DoesNotContain("Error", console.ToString());
    }

    [Fact]
    public void AHitOnAnythingButTheRoadFailsASecondLater()
    {
        Build("Level1");
        Collider road = Make<Collider>("Road");
        road.tag = "Road";
        plane.SendMessage("OnCollisionEnter", new Collision(road));
        Engine.Run(2);
        Assert.False(plane.levelFailDialog.activeSelf);
        Send("OnCollisionEnter", new Collision(Make<Collider>("Tree")));
        Assert.True(GameObject.Find("Blast").audio.isPlaying);
        Within(1, plane.levelFailDialog);
    }

    [Fact]
    public void TheOceanTellsTheCameraRigAndFails()
    {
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
        Engine.Frame();
        AudioSource[] dives = { GameObject.Find("SkyDive1").audio, GameObject.Find("SkyDive2").audio, GameObject.Find("SkyDive3").audio };
        Assert.True(dives[1].isPlaying && plane.SkyDiving.activeSelf);
        Assert.Equal(new Vector3(3, 1, 7), plane.SkyDiving.transform.localPosition);
        foreach (string name in new[] { "GamePlayMusic", "point", "Propellor Plane Camera Rig", "ParkingSpot", "Cargo_Plane", "AircraftWingsPropeller", "playerdot", "Canvas" })
            Assert.Null(GameObject.Find(name));
        RunTo(start + 2.05f);
        Assert.False(dives[1].isPlaying);
        Assert.True(dives[2].isPlaying && !dives[0].isPlaying);
        RunTo(start + 3.85f);
        Assert.True(dives[0].isPlaying);
        Within(8, plane.canvas);
        Within(8.5f, plane.levelCompleteDialog);
    }

    [Theory]
    [InlineData("Level4", "Car")]
    [InlineData("Level5", "Bus")]
    [InlineData("Level7", "Bus")]
    [InlineData("Level10", "Bus")]
    public void PassengerLevelsHandTheGatesTheirVehicle(string level, string vehicle)
    {
        Build(level);
        GameObject car = Make("CarBody");
        car.tag = "Car";
        GameObject bus = Make("BusBody");
        bus.transform.position = new Vector3(0, 0, 100);
        Make<CArs>("CarDistance").cars = new[] { Make("OldBus", null, false), bus };
        GameObject near = Make<isInRange>("NearGate").gameObject, far = Make<isInRange>("FarGate").gameObject;
        near.transform.position = (vehicle == "Car" ? car : bus).transform.position + new Vector3(5, 0, 0);
        far.transform.position = new Vector3(0, 0, -50);
        foreach (GameObject gate in new[] { near, far })
        {
            gate.AddComponent<Animator>();
            gate.GetComponent<isInRange>().range = 10;
        }
        plane.gates = new[] { near, far };

        Send("OnTriggerEnter", spot);
        Within(1, plane.levelCompleteAnimation);
        Within(5, plane.DropPassenger);
        Assert.Null(GameObject.Find("Plane Data"));
        Engine.Frame();
        Assert.True(near.GetComponent<Animator>().GetBool("isInRange"));
        Assert.False(far.GetComponent<Animator>().GetBool("isInRange"));
        Engine.Run(5);
        Assert.False(plane.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void TwoSecondsInsideAnotherTriggerExplodeOnceAndFail()
    {
        Build("Level1");
        Collider cloud = Make<Collider>("Cloud");
        start = Time.timeSinceLevelLoad;
        for (int i = 0; i < 180; i++)
        {
            plane.SendMessage("OnTriggerStay", cloud);
            Engine.Frame();
        }
        GameObject[] explosions = plane.transform.children.Select(c => c.gameObject).ToArray();
        Assert.Equal("explosion(Clone)", Assert.Single(explosions).name);
        Within(4, plane.levelFailDialog);
    }

    [Fact]
    public void LeavingATriggerOrACollisionRestartsTheCount()
    {
        Build("Level1");
        Collider cloud = Make<Collider>("Cloud");
        foreach (string leave in new[] { "OnTriggerExit", "OnCollisionExit", null })
        {
            for (int i = 0; i < 100; i++)
            {
                plane.SendMessage("OnTriggerStay", cloud);
                Engine.Frame();
            }
            if (leave != null) plane.SendMessage(leave, leave == "OnTriggerExit" ? (object)cloud : new Collision(cloud));
        }
        Engine.Run(3);
        Assert.Equal(0, plane.transform.childCount);
        Assert.False(plane.levelFailDialog.activeSelf);
    }
}
