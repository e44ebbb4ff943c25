// Stand-in for Unity's sample assets (UnitySampleAssets): the cross-platform input, which reads Unity's
// input axes, and the car controller, whose wheel physics are the engine's and are not rebuilt: Move
// keeps the last steering and acceleration it was given.
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}

namespace UnitySampleAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float steering, acceleration;

        public void Move(float steering, float acceleration)
        {
            this.steering = steering;
            this.acceleration = acceleration;
        }
    }
}
