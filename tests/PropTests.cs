/*
 * Checks small prop and helper components. Each one is created on its own object, the engine runs
 * for a set number of seconds, and rotations, positions, rigidbody and audio state are compared
 * with what their update code produces. The first test covers the rotators, the conveyor, the
 * cube-and-stopper pair and a looping sound. The second covers the trailer's wheels, a follower,
 * an orbiter, and two click or trigger handlers, with input supplied through the test Input stubs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : EngineTest
{
    [Fact]
    public void EachPropDoesWhatItsCodeSaysOverFrames()
    {
        Transform fan = Make<fanrotation>("Fan").transform, heli = Make<heliR>("Heli").transform, spinner = Make<RotationScript>("Spinner").transform;
        Transform arm = Make<rotationexcavator>("Arm").transform, riser = Make<DelItSelf>("Riser").transform;
        AudioSource loop = Make<s>("Loop").gameObject.AddComponent<AudioSource>();
        ConveyerScript conveyer = Make<ConveyerScript>("Conveyer");
        conveyer.ConveyerBelt = Make<Animation>("Belt").gameObject;
        PlaneTriggerScript stopper = Make<PlaneTriggerScript>("Stopper");
        CubeVelocityScript cube = Make<CubeVelocityScript>("Cube");
        cube.plane = stopper.gameObject;
        // The assertions read isKinematic or velocity on all five, so each needs a Rigidbody.
        // Truck and Trailer are also assigned to the cube inline inside this array.
        foreach (GameObject o in new[] { conveyer.ConveyerBelt, stopper.gameObject, cube.gameObject, cube.Truck = Make("Truck"), cube.Trailer = Make("Trailer") }) o.AddComponent<Rigidbody>();
        Engine.Run(1.5f);

        // After 1.5 s: the fan and heli at 180 degrees turn 120 degrees per second, the spinner at
        // 75 turns 50, and the arm at 27 turns 18. The riser climbs 9 units, or 6 per second. All
        // values are rounded to two places before comparing.
        Assert.Equal(new[] { 180f, 180f, 75f, 27f, 9f }, new[] { fan.eulerAngles.y, heli.eulerAngles.y, spinner.eulerAngles.y, arm.eulerAngles.y, riser.localPosition.y }.Select(v => (float)System.Math.Round(v, 2)));
        Assert.True(loop.isPlaying && conveyer.ConveyerBelt.rigidbody.isKinematic && !conveyer.ConveyerBelt.animation.IsPlaying("move"));
        Assert.True(cube.rigidbody.velocity.z == -14 && cube.Truck.rigidbody.isKinematic);
        stopper.SendMessage("OnTriggerEnter", cube.collider);
        Assert.True(stopper.cubeEntered && stopper.rigidbody.velocity.z == 0);
        // Six more seconds start the belt's "move" animation at speed 6 and release both Truck and
        // Trailer.
        Engine.Run(6);
        Assert.True(conveyer.ConveyerBelt.animation.IsPlaying("move") && conveyer.ConveyerBelt.animation["move"].speed == 6);
        Assert.False(cube.Truck.rigidbody.isKinematic || cube.Trailer.rigidbody.isKinematic);
    }

    [Fact]
    public void TheTrailerFollowerOrbiterAndClickablesDoWhatTheirCodeSays()
    {
        trailer cart = Make<trailer>("Trailer");
        cart.gameObject.AddComponent<Rigidbody>().mass = 1000;
        cart.tyres = new[] { Make("T0"), Make("T1"), Make("T2"), Make("T3") };
        cart.wheels = cart.tyres.Select(t => t.AddComponent<WheelCollider>()).ToArray();
        // At 5 rpm a tyre turns 5 × 360 / 60 = 30 degrees per second, so after 1.5 s tyre 0 reads
        // 45 degrees about x.
        cart.wheels[0].rpm = 5;
        PlayerFollowScript minimap = Make<PlayerFollowScript>("Minimap");
        minimap.target = Make("Player").transform;
        minimap.target.position = new Vector3(5, 0, 8);
        RotatingArround orbit = Make<RotatingArround>("Orbit");
        orbit.target = Make("Centre");
        orbit.transform.position = new Vector3(0, 0, 10);
        // Race is set back to false later, together with GameConstants.isGameOver, to show the
        // brake torque dropping from 40 to 0.
        trailer.Race = true;
        Input.SetAxis("Mouse X", 1);
        Input.SetMouseButton(0, true);
        Engine.Run(1.5f);

        Assert.Equal(45, cart.tyres[0].transform.eulerAngles.x, 2);
        Assert.True(cart.wheels.All(w => w.brakeTorque == 40));
        Assert.Equal("(5.0, 0.0, 8.0) 90", minimap.transform.position + " " + minimap.transform.eulerAngles.x);
        // The orbiter starts at z=10 around Centre at the origin. With Mouse X at 1, it reaches
        // x=10 after 1.5 s, a quarter turn. After the touch drag and 3 more seconds it sits at
        // x=-10, on the opposite side.
        Assert.Equal(10, orbit.transform.position.x, 2);
        Input.SetTouches(new Touch { deltaPosition = new Vector2(3, 0) });
        Engine.Run(3);
        trailer.Race = false;
        GameConstants.isGameOver = true;
        Engine.Frame();
        Assert.True(cart.wheels.All(w => w.brakeTorque == 0));
        Assert.Equal(-10, orbit.transform.position.x, 2);

        Make<BusStop>("BusStop").SendMessage("OnTriggerEnter", Make<Collider>("Bus"));
        // The bus stop writes the entering collider's name and then its tag to the console, each
        // followed by a newline.
        Assert.EndsWith("Bus\nUntagged\n", console.ToString());
        asdasdasd falls = Make<asdasdasd>("Falls");
        falls.waterfall = Make("Waterfall", null, false);
        // OnMouseDown turns on the waterfall, which was created inactive.
        falls.SendMessage("OnMouseDown");
        Assert.True(falls.waterfall.activeSelf);
    }
}
