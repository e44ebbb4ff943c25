/*
 * Each physics step, this adds on-screen button flags from the GameplayUIController on the
 * assigned object to the cross-platform axes, then drives the sibling CarController with the
 * steering and throttle values.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace UnitySampleAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController car; // the car controller we want to use

		public GameObject gamePlay_UIController;

        private void Awake()
        {
            // get the car controller
            car = GetComponent<CarController>();
        }

        private void FixedUpdate()
        {
            // pass the input to the car!
			float h = CrossPlatformInputManager.GetAxis("Horizontal");
			// Right is checked first, so it wins if both flags are set; an axis of 0.5 plus the
			// button gives 1.5, which is passed on unclamped.
			if(gamePlay_UIController.GetComponent<GameplayUIController>().isMoveRight)
				h = h + 1;
			else if(gamePlay_UIController.GetComponent<GameplayUIController>().isMoveLeft)
				h = h - 1;
			
            float v = CrossPlatformInputManager.GetAxis("Vertical");
			if(gamePlay_UIController.GetComponent<GameplayUIController>().isMoveForward)
				v = v + 1;
			else if(gamePlay_UIController.GetComponent<GameplayUIController>().isMoveBackward)
				v = v - 1;
			
            // The car comes from Awake.
            car.Move(h, v);
           
        }
    }
}
