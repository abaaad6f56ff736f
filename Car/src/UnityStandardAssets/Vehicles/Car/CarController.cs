using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// The car that CarUserControl drives, with a manual gearbox: each of the five gears reaches
    /// its share of the top speed. There is no reverse.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        private const int NoOfGears = 5;
        private float m_Topspeed = 125f;
        private float m_Acceleration = 10f;     // speed gained per second at full throttle
        private float m_BrakeDeceleration = 40f;
        private float m_EngineBraking = 10f;    // how fast a lower gear brings a faster car down
        private float m_RollingResistance = 2f;
        private float m_SteerSpeed = 60f;       // degrees per second at full lock
        private int m_Gear = 1;

        public float CurrentSpeed { get; private set; }

        public void ChangeGearUp()
        {
            m_Gear = Mathf.Min(m_Gear + 1, NoOfGears);
        }

        public void ChangeGearDown()
        {
            m_Gear = Mathf.Max(m_Gear - 1, 1);
        }

        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            float gearTopSpeed = m_Topspeed * m_Gear / NoOfGears;
            float speed = CurrentSpeed;
            if (speed > gearTopSpeed)
            {
                speed = Mathf.Max(gearTopSpeed, speed - m_EngineBraking * Time.deltaTime);
            }
            else if (accel > 0)
            {
                speed = Mathf.Min(gearTopSpeed, speed + accel * m_Acceleration * Time.deltaTime);
            }
            else
            {
                speed -= m_RollingResistance * Time.deltaTime;
            }
            float brake = Mathf.Max(footbrake, 0) + Mathf.Max(handbrake, 0);
            CurrentSpeed = Mathf.Max(0, speed - brake * m_BrakeDeceleration * Time.deltaTime);

            if (CurrentSpeed > 0)
            {
                transform.RotateAround(transform.position, Vector3.up, steering * m_SteerSpeed * Time.deltaTime);
                transform.position += transform.forward * CurrentSpeed * Time.deltaTime;
            }
        }
    }
}
