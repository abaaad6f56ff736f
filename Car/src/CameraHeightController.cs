/*
 * Each frame, sets this object's local height from the car's current speed, keeping x and z at
 * zero.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;


public class CameraHeightController : MonoBehaviour
{   
    public CarController carController;
    void Update()
    {
        print(CommonTools.MapValue(carController.CurrentSpeed, 0f, 125f, 20, 40));
        // Passes speed range 0–125 and height range 20–40 to CommonTools.MapValue.
        transform.localPosition = new Vector3(0, CommonTools.MapValue(carController.CurrentSpeed, 0f, 125f, 20, 40), 0);
    }
}
