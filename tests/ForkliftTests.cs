/*
 * Runs the forklift levels by sending collision and trigger messages straight to the scripts and
 * stepping the engine frame by frame, then checks what each script shows, hides or moves. Build
 * loads a scene whose build step creates the objects the scripts look up by name, fills the
 * scripts' GameObject fields with MakeFields, and keeps the scripts in fields that Pick, Deliver
 * and the tests share. Deliver records start so that Within can time the level-complete dialog
 * from the last delivery.
 */
using UnityEngine;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

public class ForkliftTests : EngineTest
{
    ForkliftCollisionScript forklift;
    BoxTargetScript target;
    TargetPod arrow;
    GameObject boxes;

    void Build(string level, int boxCount)
    {
        Load(level, () =>
        {
            boxes = Make("Boxes");
            // Boxes are numbered from 1 as children of Boxes and tagged TruckItem; Box(n) reads
            // them back by child index n - 1.
            for (int i = 1; i <= boxCount; i++) Make<Collider>("box" + i, boxes).tag = "TruckItem";
            Make("TargetBoxes");
            Make("TargetArrow");
            Make("LiftMode").AddComponent<Animator>();
            Make("ForkLift Data");
            forklift = Make<ForkliftCollisionScript>("Forklift");
            MakeFields(forklift, name => true);
            target = Make<BoxTargetScript>("TargetSpot");
            target.gameObject.AddComponent<Rigidbody>();
            // Only the target's field named controls starts active, so levelCompleteDialog and
            // planeData begin hidden and the tests can see them appear.
            MakeFields(target, name => name == "controls");
            arrow = Make<TargetPod>("PlayerArrow");
            // The arrow starts aimed at the boxes; the first test checks that it swaps to
            // TargetBoxes after a pick and back after a delivery.
            arrow.arrowTarget = boxes;
        });
    }

    Collider Box(int n) { return boxes.transform.GetChild(n - 1).GetComponent<Collider>(); }
    /// <summary>
    /// The Collision is built from the box's collider and sent as a message, so no physics step is
    /// involved.
    /// </summary>
    void Pick(int n) { forklift.SendMessage("OnCollisionEnter", new Collision(Box(n))); }

    void Deliver(int n)
    {
        start = Time.timeSinceLevelLoad;
        target.SendMessage("OnTriggerEnter", Box(n));
    }

    [Fact]
    public void PickedBoxesAreDeliveredUntilAllAreInThenTheLevelCompletes()
    {
        Build("Level1", 2);
        // With TargetBoxes at x = 10 and the arrow at the origin, the arrow should face +x, which
        // is a yaw of 90 degrees, checked to three decimals.
        GameObject.Find("TargetBoxes").transform.position = new Vector3(10, 0, 0);
        Pick(1);
        Engine.Frame();
        Assert.True(target.gameObject.activeSelf && !GameObject.Find("TargetArrow"));
        Assert.Equal("TargetBoxes", arrow.arrowTarget.name);
        Assert.Equal(90, arrow.transform.eulerAngles.y, 3);

        Deliver(1);
        Assert.Equal("Boxes", arrow.arrowTarget.name);
        Assert.True(!target.gameObject.activeSelf && GameObject.Find("TargetArrow"));

        Pick(2);
        Deliver(1);
        Deliver(2);
        Assert.True(target.rigidbody.isKinematic);
        Assert.False(target.controls.activeSelf || GameObject.Find("LiftMode"));
        Within(1, target.levelCompleteDialog);
        Assert.DoesNotContain("Error", console.ToString());
    }

    [Fact]
    public void Level2PlaysTheLiftModeAndLevelsNamedWithTenGoBackToThePlane()
    {
        Build("Level2", 1);
        // A collider added to TargetSpot serves as the trigger; on Level2 it is expected to hide
        // the forklift controls and set PlayAnim on the LiftMode animator.
        forklift.SendMessage("OnTriggerEnter", target.gameObject.AddComponent<Collider>());
        Assert.True(!forklift.controls.activeSelf && GameObject.Find("LiftMode").GetComponent<Animator>().GetBool("PlayAnim"));
        // A second scene is loaded in the same test; on Level10, 1.5 seconds after the delivery,
        // planeData should show instead of the dialog and ForkLift Data should be gone.
        Build("Level10", 1);
        Pick(1);
        Deliver(1);
        Engine.Run(1.5f);
        Assert.True(target.planeData.activeSelf && !target.levelCompleteDialog.activeSelf && !GameObject.Find("ForkLift Data"));
    }

    [Fact]
    public void ForkModeSwapsTheControlsResetsTheDrivingInputAndTheForkStaysInItsBounds()
    {
        ForkLift_ModeScript mode = Make<ForkLift_ModeScript>("ModeButton");
        // PlayAnim starts true so that the first FL_Mode can be seen clearing it.
        mode.gameObject.AddComponent<Animator>().SetBool("PlayAnim", true);
        MakeFields(mode, name => name != "forkControls");
        CarUserControl main = Make<CarUserControl>("MAIN");
        Engine.Frame();
        mode.FL_Mode();
        Assert.False(mode.mainControls.activeSelf || !mode.forkControls.activeSelf || mode.GetComponent<Animator>().GetBool("PlayAnim"));
        mode.FL_Mode();
        Assert.True(mode.mainControls.activeSelf && !mode.forkControls.activeSelf);
        // The reset of the driving input is expected after 0.05 s and by 0.15 s from switching
        // back.
        Engine.Run(0.05f);
        Assert.False(main.inputReset);
        Engine.Run(0.1f);
        Assert.True(main.inputReset);

        // Starting from y = 2, three seconds of FL_Up_1 are expected to end between 2.82 and 2.83,
        // and the later down move between 1.619 and 1.629.
        mode.Forklift.transform.localPosition = new Vector3(0, 2, 0);
        mode.FL_Up_1();
        Engine.Run(3);
        Assert.InRange(mode.Forklift.transform.localPosition.y, 2.82f, 2.83f);
        mode.FL_Up_2();
        mode.FL_Down_1();
        Engine.Run(3);
        Assert.InRange(mode.Forklift.transform.localPosition.y, 1.619f, 1.629f);
    }
}
