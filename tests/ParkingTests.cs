/*
 * Tests the parking trigger across levels by holding the car collider in it with OnTriggerStay
 * messages until the ParkingFiller gauge fills, then timing what each level shows. Build makes a
 * bus with a Rigidbody and a tagged CarCollider child, three spots of which only the first is
 * active, and a trigger whose GameObject fields are filled, with the fields in hiddenAtStart left
 * inactive so Within can see them appear. Park records start with each message, so timings run
 * from the frame the gauge fills.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

public class ParkingTests : EngineTest
{
    /// <summary>
    /// Trigger fields named here start inactive; every other empty GameObject field starts active.
    /// </summary>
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

    /// <summary>Keeps the car in the trigger until the gauge is full.</summary>
    void Park()
    {
        // Sends one stay message a frame and stops once the gauge reaches 1 or fails to rise; the
        // cap of 400 frames bounds the loop.
        for (int i = 0; i < 400; i++)
        {
            float before = gauge.fillAmount;
            start = Time.timeSinceLevelLoad;
            trigger.SendMessage("OnTriggerStay", car);
            if (gauge.fillAmount >= 1 || gauge.fillAmount <= before) break;
            Engine.Frame();
        }
    }

    static bool Active(GameObject o) { return o.activeSelf; }

    [Fact]
    public void ParkingOnAMultiCarLevelMovesOnToTheNextSpotAndCar()
    {
        Build("Level7", 3);
        CarUserControl main = Make<CarUserControl>("MAIN");
        Park();
        // After the first park on a three-car level, spot 0 hides, spot 1 shows, the bus turns
        // kinematic and the car index moves to 1.
        Assert.True(!Active(spots.transform.GetChild(0).gameObject) && Active(spots.transform.GetChild(1).gameObject) && body.rigidbody.isKinematic);
        Assert.Equal(1, main.carIndex);
        Park();
        Park();
        // After three parks, a further 100 stay messages with frames are expected to fill the
        // gauge only to 0.5, checked to three places.
        for (int i = 0; i < 100; i++)
        {
            trigger.SendMessage("OnTriggerStay", car);
            Engine.Frame();
        }
        Assert.Equal(0.5f, gauge.fillAmount, 3);
        Park();
        Assert.DoesNotContain("Error", console.ToString());
    }

    [Theory]
    [InlineData("Level1", true)]
    [InlineData("Level3", false)]
    public void Level1And3CompleteASecondAfterParkingAndHideTheTimerIfAny(string level, bool timer)
    {
        Build(level);
        // The timer only exists on Level1, and there it must be hidden after parking.
        GameObject countdown = timer ? Make<TimerScript>("Timer").gameObject : null;
        Park();
        Assert.False(Active(trigger.controls) || Active(gauge.gameObject) || (timer && Active(countdown)));
        Within(1, trigger.levelCompleteDialog);
    }

    [Fact]
    public void Level2WalksThePassengerThenDropsPassengersASecondApartAndRunsThePlaneAnimation()
    {
        Build("Level2");
        PlanAnimationHandler plane = trigger.PlanAnimation.AddComponent<PlanAnimationHandler>();
        // Only the plane's MainCamera starts active, so the animated camera can be seen appearing.
        MakeFields(plane, name => name == "MainCamera");
        plane.passengers = new[] { Make<Animator>("Rider").gameObject };

        Park();
        Assert.True(trigger.passenger.GetComponent<Animator>().GetBool("canWalk"));
        Assert.False(Active(trigger.FirstParking) || Active(trigger.Arrow1));
        Assert.True(Active(trigger.SecondParking) && Active(trigger.Arrow));

        Park();
        Assert.False(Active(trigger.SecondParking) || Active(trigger.Arrow) || Active(trigger.controls));
        Assert.True(trigger.VoiceOver.activeSelf && GameConstants.isDestinationReached);
        // Four civilians are expected to be cloned one second apart, at 3, 4, 5 and 6 s after
        // parking, each walking and turned to a local yaw of 55; each is also checked to be absent
        // 0.05 s before its time.
        string[] civilians = { "Civilian_Male03", "Civilian_Female02", "Civilian_Father", "Civilian_Male01" };
        for (int second = 0; second < 4; second++)
        {
            RunTo(start + 2.95f + second);
            Assert.Null(GameObject.Find(civilians[second] + "(Clone)"));
            RunTo(start + 3.05f + second);
            GameObject dropped = GameObject.Find(civilians[second] + "(Clone)");
            Assert.True(dropped.GetComponent<Animator>().GetBool("canWalk"));
            Assert.Equal(55, dropped.transform.localEulerAngles.y, 3);
        }
        Within(8, plane.animatedCamera);
        Assert.False(plane.MainCamera.activeSelf);
        Assert.True(plane.passengers[0].GetComponent<Animator>().GetBool("canWalk"));
        Within(18, trigger.carsDrop);
    }

    [Theory]
    [InlineData("Level4", "level4", 2f)]
    [InlineData("Level5", "level5", 1f)]
    [InlineData("Level10", "level10", 2f)]
    public void OneShotLevelsDropOffFirstThenCompleteOnTheNextPark(string level, string flag, float dialogDelay)
    {
        Build(level);
        // The arrow is tilted to 20 on z so the test can see the drop-off turn it back to 0.
        trigger.Arrow.transform.localEulerAngles = new Vector3(0, 0, 20);
        Park();
        // The first park leaves the one-shot flag false, and the drop 6 s later hides the
        // passenger and removes Cars Pick.
        Assert.False((bool)typeof(GameConstants).GetField(flag).GetValue(null));
        Assert.True(trigger.passenger.activeSelf);
        Within(6, trigger.carsDrop);
        Assert.Equal(0, trigger.Arrow.transform.localEulerAngles.z, 3);
        Assert.False(trigger.passenger.activeSelf || GameObject.Find("Cars Pick"));

        Park();
        Within(dialogDelay, trigger.levelCompleteDialog);
    }

    [Theory]
    [InlineData("Level6", "passenger", "PlanAnimation", 6f)]
    [InlineData("Level7", "copAnim", "carDrive", 5f)]
    [InlineData("Level8", null, "PlanAnimation", 0f)]
    [InlineData("Level9", null, null, 1f)]
    public void OtherLevelsRunTheirBranch(string level, string shown, string hidden, float dialogDelay)
    {
        Build(level);
        Park();
        // Level8 has no dialog delay, so it is checked through carsDrop at 6 s and its dialog must
        // stay hidden; the other levels show the dialog after their delay.
        Within(dialogDelay > 0 ? dialogDelay : 6, dialogDelay > 0 ? trigger.levelCompleteDialog : trigger.carsDrop);
        Assert.Equal(dialogDelay > 0, trigger.levelCompleteDialog.activeSelf);
        // shown and hidden name trigger fields that are read by reflection; null names are
        // skipped.
        foreach (string name in new[] { shown, hidden }.Where(name => name != null))
            Assert.Equal(name == shown, ((GameObject)typeof(CarColliderScript).GetField(name).GetValue(trigger)).activeSelf);
    }

    [Fact]
    public void LeavingTheTriggerEmptiesTheGaugeAndFreesTheBus()
    {
        Build("Level1");
        // Fifty stay messages without any frames partly fill the gauge.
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
        // z = 45 and z = 315 (that is, -45) each get 300 frames, with one frame at 350 (-10)
        // between them; the fail dialog is expected one second after the last frame.
        foreach (float z in new[] { 45f, 350f, 315f })
        {
            body.transform.eulerAngles = new Vector3(0, 0, z);
            for (int i = z == 350 ? 299 : 0; i < 300; i++) Engine.Frame();
        }
        start = Time.timeSinceLevelLoad;
        Within(1, trigger.levelFailDialog);
    }
}
