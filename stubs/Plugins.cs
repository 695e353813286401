// Stand-ins for asset-store plugins and the engine's sample and standard assets that the scripts
// name: the waypoint mover (SWS), the sample vehicles' controllers, buttons and camera rig
// (UnitySampleAssets), and the standard assets' follow camera (SmoothFollow).
using UnityEngine;

namespace SWS
{
    /// <summary>The waypoint mover: no waypoints here, only whether it was paused.</summary>
    public class splineMove : MonoBehaviour
    {
        internal bool paused;
        public void Pause() { paused = true; }
    }
}

namespace UnitySampleAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        public bool IsEngineStop;
    }
}

namespace UnitySampleAssets.CrossPlatformInput
{
    /// <summary>A control button; it keeps whether it was told that the game is failed or complete.</summary>
    public class ButtonHandler : MonoBehaviour
    {
        internal bool gameFailorComplete;
        public void SetgameFailorComplete(bool value) { gameFailorComplete = value; }
    }
}

namespace UnitySampleAssets.Cameras
{
    /// <summary>The plane's camera rig: it stops following (disables itself) once the plane is destroyed.</summary>
    public class CameraRig : MonoBehaviour
    {
        public void PlaneDestroyed() { enabled = false; }
    }
}

/// <summary>The standard assets' follow camera: disableSF stops its following (disables it).</summary>
public class SmoothFollow : MonoBehaviour
{
    public void disableSF() { enabled = false; }
}

namespace UnitySampleAssets.Vehicles.Car
{
    /// <summary>The driving controls on "MAIN": keeps the index of the car now driven and whether its input was reset.</summary>
    public class CarUserControl : MonoBehaviour
    {
        internal int carIndex;
        internal bool inputReset;
        public void SwitchCar(int index) { carIndex = index; }
        public void ResetValues() { inputReset = true; }
    }
}
