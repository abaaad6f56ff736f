/*
 * Drives a car directly through its transform from two input axes. The steering axis sets a yaw
 * angle and a travel direction, and the acceleration axis adds to a speed. Each frame the car
 * moves along the steering direction by speed/100, and while accelerating it also turns about a
 * pivot beside it.
 */
using UnityEngine;

namespace ElbeBex
{
    [RequireComponent(typeof(Rigidbody))]
    public class PlayerCarController : MonoBehaviour
    {
		public Transform playerCarTansform;
		public Transform steeringAxisTransform;

		public string steeringAxis;

		public float steeringDeadzone;
		public float steeringAngle; 

        public string accelAxis;
		public float accelDeadzone;
		public float forwardForceFactor;

		public float maxSpeed;
        private float currentSpeed;
        private float currentAngle;

		private Vector3 steeringDirection = Vector3.forward;

		void Start ()
		{
			CommonTools.ListConnectedControllers();
			playerCarTansform = GetComponent<Transform>();
		}

		void Update ()
		{
			// Steering updates only outside the deadzone; inside it the last direction and angle
			// are kept, so releasing the stick holds the current steer.
			if (Input.GetAxis(steeringAxis) > steeringDeadzone || Input.GetAxis(steeringAxis) < -steeringDeadzone)
			{
				steeringDirection = Quaternion.Euler(0, CommonTools.MapValue(Input.GetAxis(steeringAxis), -1, 1, -steeringAngle, steeringAngle), 0) * transform.forward;
                currentAngle = CommonTools.MapValue(Input.GetAxis(steeringAxis), -1, 1, -steeringAngle, steeringAngle);
            }
	
			steeringAxisTransform.forward = steeringDirection;

			Debug.DrawRay(steeringAxisTransform.position, steeringDirection, Color.blue);

            // The pivot lies to the car's side, further away as the tan of the steering angle and
            // the steering axis's forward offset grow. At angle 0, tan is 0 and the pivot is the
            // car's own position.
            Vector3 pivotPoint = transform.position + transform.right * (Mathf.Tan(currentAngle * Mathf.Deg2Rad)*Mathf.Rad2Deg*steeringAxisTransform.localPosition.z);

			if (Input.GetAxis(accelAxis) > accelDeadzone || Input.GetAxis(accelAxis) < -accelDeadzone)
			{
				currentSpeed += Input.GetAxis(accelAxis) * forwardForceFactor;
                // Turning happens only while the accelerator is outside its deadzone, at
                // currentAngle degrees per second around the pivot.
                transform.RotateAround(pivotPoint, Vector3.up, currentAngle * Time.deltaTime);
            }

            Debug.DrawRay(pivotPoint, transform.position - pivotPoint, Color.magenta, Time.deltaTime * 2);

			// Movement is per frame, not scaled by time: a speed of 50 moves 0.5 units each frame
			// along the steering direction.
			transform.position += steeringDirection * (currentSpeed / 100f);
            
            // The clamp and the decay of 1 per frame toward zero come after the move, so a speed
            // beyond the maximum is applied for one frame.
            if(currentSpeed > maxSpeed)
            {
                currentSpeed = maxSpeed;
            }
            if(currentSpeed < -maxSpeed)
            {
                currentSpeed = -maxSpeed;
            }
            
            if(currentSpeed > 0)
            {
                currentSpeed = Mathf.Max(currentSpeed - 1, 0);
            }
            else if(currentSpeed < 0)
            {
                currentSpeed = Mathf.Min(currentSpeed + 1, 0);
            }
        }
    }
}
