// Stand-ins for asset-store plugins and the engine's sample assets that the scripts name: the
// waypoint mover (SWS) and the sample vehicles' controller and buttons (UnitySampleAssets).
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

namespace UnitySampleAssets.Vehicles.Car
{
    // The namespace alone: TimerScript names it and calls nothing in it.
    internal static class Namespace { }
}
