using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

public class ParkingTests : EngineTest
{
    static readonly string[] hiddenAtStart = { "levelCompleteDialog", "levelFailDialog", "levelCompleteAnimation", "SecondParking", "VoiceOver", "carsDrop", "passenger", "copAnim" };
    CarColliderScript trigger;
    Collider car;
    Image gauge;
    GameObject body, spots;

    void Build(string level, int totalCars = 1)
    {
        Load(level, () =>
        {
            body = Make("Bus");
            body.AddComponent<Rigidbody>();
            car = Make<Collider>("CarCollider", Make("Chassis", body));
            car.tag = "Car";
            spots = Make("TrailerColliders");
            for (int i = 0; i < 3; i++) Make("Spot" + i, spots, i == 0);
            gauge = Make<Image>("ParkingFiller");
            gauge.fillAmount = 0;
            Make("Cars Pick");
            trigger = Make<CarColliderScript>("Trigger");
            trigger.bus = body.transform;
            trigger.bus1 = body;
            trigger.totalCars = totalCars;
            trigger.passengerSpawnObj = Make("Spawn").transform;
            MakeFields(trigger, name => !hiddenAtStart.Contains(name));
        });
    }

    /// <summary>Keeps the car in the trigger, a frame at a time, until the gauge is full.</summary>
    void Park()
    {
        for (int i = 0; i < 400; i++)
        {
            float before = gauge.fillAmount;
            trigger.SendMessage("OnTriggerStay", car);
            if (gauge.fillAmount >= 1 || gauge.fillAmount <= before) break;
            Engine.Frame();
        }
    }

    static bool Active(GameObject o) { return o.activeSelf; }

    [Fact]
    public void ParkingOnAMultiCarLevelMovesOnToTheNextSpotAndCar()
    {
        Build("Level9", 3);
        CarUserControl main = Make<CarUserControl>("MAIN");
        for (int i = 0; i < 100; i++)
        {
            trigger.SendMessage("OnTriggerStay", car);
            Engine.Frame();
        }
        Assert.Equal(0.5f, gauge.fillAmount, 3);
        Park();
        Assert.False(spots.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(spots.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, main.carIndex);
        Assert.True(body.rigidbody.isKinematic);
        Assert.DoesNotContain("Error", console.ToString());
    }

    [Fact]
    public void Level1CompletesASecondAfterParkingAndHidesTheTimer()
    {
        Build("Level1");
        TimerScript timer = Make<TimerScript>("Timer");
        Park();
        Assert.False(Active(trigger.controls) || Active(gauge.gameObject) || Active(timer.gameObject));
        Engine.Run(0.9f);
        Assert.False(trigger.levelCompleteDialog.activeSelf);
        Engine.Run(0.2f);
        Assert.True(trigger.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void Level3CompletesWithoutATimerInTheScene()
    {
        Build("Level3");
        Park();
        Engine.Run(1.1f);
        Assert.True(trigger.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void Level2WalksThePassengerThenDropsPassengersASecondApartAndRunsThePlaneAnimation()
    {
        Build("Level2");
        PlanAnimationHandler plane = trigger.PlanAnimation.AddComponent<PlanAnimationHandler>();
        plane.MainCamera = Make("MainCamera");
        plane.animatedCamera = Make("AnimatedCamera", null, false);
        plane.passengers = new[] { Make<Animator>("Rider", null).gameObject };
        plane.passengers[0].SetActive(false);
        GameObject waiting = trigger.passenger;

        Park();
        Assert.True(waiting.GetComponent<Animator>().GetBool("canWalk"));
        Assert.False(Active(trigger.FirstParking) || Active(trigger.Arrow1));
        Assert.True(Active(trigger.SecondParking) && Active(trigger.Arrow));
        Assert.Equal(0, gauge.fillAmount);

        Park();
        Assert.False(Active(trigger.SecondParking) || Active(trigger.Arrow) || Active(trigger.controls));
        Assert.True(trigger.VoiceOver.activeSelf && GameConstants.isDestinationReached);
        string[] civilians = { "Civilian_Male03", "Civilian_Female02", "Civilian_Father", "Civilian_Male01" };
        for (int second = 0; second < 4; second++)
        {
            Engine.Run(second == 0 ? 2.9f : 0.8f);
            Assert.Null(GameObject.Find(civilians[second] + "(Clone)"));
            Engine.Run(0.2f);
            GameObject dropped = GameObject.Find(civilians[second] + "(Clone)");
            Assert.True(dropped.GetComponent<Animator>().GetBool("canWalk"));
            Assert.Equal(55, dropped.transform.localEulerAngles.y, 3);
        }
        Engine.Run(2);
        Assert.False(plane.MainCamera.activeSelf);
        Assert.True(plane.animatedCamera.activeSelf && plane.passengers[0].GetComponent<Animator>().GetBool("canWalk"));
        Engine.Run(10);
        Assert.Null(GameObject.Find("Cars Pick"));
        Assert.True(trigger.carsDrop.activeSelf);
    }

    [Theory]
    [InlineData("Level4", "level4", 2f)]
    [InlineData("Level5", "level8", 1f)]
    [InlineData("Level10", "level10", 2f)]
    public void OneShotLevelsDropOffFirstThenCompleteOnTheNextPark(string level, string flag, float dialogDelay)
    {
        Build(level);
        trigger.Arrow.transform.localEulerAngles = new Vector3(0, 0, 20);
        Park();
        Assert.False((bool)typeof(GameConstants).GetField(flag).GetValue(null));
        Assert.True(trigger.passenger.activeSelf);
        Engine.Run(5.9f);
        Assert.Equal(0, trigger.Arrow.transform.localEulerAngles.z, 3);
        Assert.False(trigger.carsDrop.activeSelf);
        Engine.Run(0.2f);
        Assert.False(trigger.passenger.activeSelf);
        Assert.True(trigger.carsDrop.activeSelf);
        Assert.Null(GameObject.Find("Cars Pick"));

        Park();
        Engine.Run(dialogDelay - 0.1f);
        Assert.False(trigger.levelCompleteDialog.activeSelf);
        Engine.Run(0.2f);
        Assert.True(trigger.levelCompleteDialog.activeSelf);
    }

    [Theory]
    [InlineData("Level6", "passenger", "PlanAnimation", 6f)]
    [InlineData("Level7", "copAnim", "carDrive", 5f)]
    [InlineData("Level8", "carsDrop", "PlanAnimation", 0f)]
    [InlineData("Level9", null, null, 1f)]
    public void OtherLevelsRunTheirBranch(string level, string shown, string hidden, float dialogDelay)
    {
        Build(level);
        Park();
        Engine.Run(dialogDelay == 0 ? 6.1f : dialogDelay - 0.1f);
        Assert.False(trigger.levelCompleteDialog.activeSelf);
        if (shown != null) Assert.True(((GameObject)typeof(CarColliderScript).GetField(shown).GetValue(trigger)).activeSelf);
        if (hidden != null) Assert.False(((GameObject)typeof(CarColliderScript).GetField(hidden).GetValue(trigger)).activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(dialogDelay > 0, trigger.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void LeavingTheTriggerEmptiesTheGaugeAndFreesTheBus()
    {
        Build("Level1");
        for (int i = 0; i < 50; i++) trigger.SendMessage("OnTriggerStay", car);
        body.rigidbody.isKinematic = true;
        trigger.SendMessage("OnTriggerExit", car);
        Assert.Equal(0, gauge.fillAmount);
        Assert.False(body.rigidbody.isKinematic);
    }

    [Fact]
    public void TiltingPastFortyDegreesForOverThreeHundredFramesFails()
    {
        Build("Level1");
        body.transform.eulerAngles = new Vector3(0, 0, 45);
        for (int i = 0; i < 300; i++) Engine.Frame();
        body.transform.eulerAngles = new Vector3(0, 0, 350);
        Engine.Frame();
        body.transform.eulerAngles = new Vector3(0, 0, 315);
        for (int i = 0; i < 300; i++) Engine.Frame();
        body.transform.eulerAngles = Vector3.zero;
        Engine.Run(1.5f);
        Assert.False(trigger.levelFailDialog.activeSelf);

        body.transform.eulerAngles = new Vector3(0, 0, 45);
        for (int i = 0; i < 301; i++) Engine.Frame();
        body.transform.eulerAngles = Vector3.zero;
        Engine.Run(0.9f);
        Assert.False(trigger.levelFailDialog.activeSelf);
        Engine.Run(0.2f);
        Assert.True(trigger.levelFailDialog.activeSelf);
    }
}
