/*
 * Drives the standard-assets car and a separately built ElbeBex car by setting named input axes
 * and stepping the engine a fixed number of frames, then checks speed, heading, position, camera
 * height, crash sound and wiper state. Each test gets a fresh empty scene from World, so axes and
 * objects do not carry over between tests. At 0.02 s a frame, 50 frames is one simulated second.
 */
using ElbeBex;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class CarTests : World
{
    [Fact]
    public void DefaultMappingDrivesThroughJoystickOne()
    {
        // Axis names with the Joy01 prefix are the first joystick under the default mapping.
        CarUserControl control = Scenes.Car();
        var car = control.GetComponent<CarController>();
        Axis("Joy01_RightTrigger", 1);
        Frames(50);
        // One second at full throttle must give positive speed and at least one unit of forward
        // travel along z.
        Assert.True(car.CurrentSpeed > 0 && control.transform.position.z > 1);

        // Full right stick for 10 frames turns the nose so forward has a positive x part, then
        // steering is released.
        Axis("Joy01_LeftStickX", 1);
        Frames(10);
        Assert.True(control.transform.forward.x > 0.1f);
        Axis("Joy01_LeftStickX", 0);

        // 200 more frames let speed settle at the first-gear ceiling, so exact equality with twice
        // that value after an upshift holds only if speed is capped exactly.
        Frames(200);
        float firstGearTop = car.CurrentSpeed;
        Axis("Joy01_RightBumper", 1);
        Frames(250);
        Assert.Equal(2 * firstGearTop, car.CurrentSpeed);
        Axis("Joy01_RightBumper", 0);
        // Releasing the right bumper before pressing the left one keeps the two shifts from acting
        // in the same frame.
        Axis("Joy01_LeftBumper", 1);
        Frames(250);
        Assert.Equal(firstGearTop, car.CurrentSpeed);

        foreach (string brake in new[] { "Joy01_LeftTrigger", "Joy01_X" })
        {
            float before = car.CurrentSpeed;
            Axis(brake, 1);
            Frames(10);
            Axis(brake, 0);
            // The axis name is passed as the message, so a failure shows which brake input had no
            // effect.
            Assert.True(car.CurrentSpeed < before, brake);
        }

        Axis("Joy01_Back", 1);
        Frames(1);
        // The wiper flag is expected to be true in the frame after Back is pressed and false in
        // the next frame, even though Back stays held.
        Assert.True(control.wiperAnimator.GetBool("wipe"));
        Frames(1);
        Assert.False(control.wiperAnimator.GetBool("wipe"));
    }

    [Fact]
    public void CameraRisesWithSpeed()
    {
        CarUserControl control = Scenes.Car();
        GameObject camera = Camera.main.gameObject;
        Frames(1);
        // At rest the camera sits at local height 20; one second of throttle must lift it.
        Assert.Equal(20, camera.transform.localPosition.y);
        Axis("Joy01_RightTrigger", 1);
        Frames(50);
        Assert.True(camera.transform.localPosition.y > 20);
    }

    [Fact]
    public void CrashIsSilentAtRestAndLoudAtSpeed()
    {
        var source = Scenes.Car().GetComponent<AudioSource>();
        var wall = new GameObject("wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(10, 1, 1);
        Frames(1);
        Assert.True(source.isPlaying);
        // The crash source is already playing at zero volume before any hit, so loudness comes
        // only from volume.
        Assert.Equal(0, source.volume);

        // The wall is 10 wide and 1 deep and is moved 10 units ahead, across the car's path.
        wall.transform.position = new Vector3(0, 0, 10);
        Axis("Joy01_RightTrigger", 1);
        Frames(100);
        // Hit in first gear, below 25 of the top speed of 125.
        Assert.InRange(source.volume, 0.05f, 0.2f);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ElbeBexCarDrivesForwardAndSteersRight(float steer)
    {
        // Steer 0 must keep x within 0.01 of zero, and steer 1 must move the car more than 0.1 to
        // the right within 25 frames.
        Transform car = ElbeBexCar();
        Axis("Steer", steer);
        Axis("Accel", 1);
        Frames(25);
        Vector3 p = car.position;
        Assert.True(p.z > 1);
        Assert.True(steer == 0 ? System.Math.Abs(p.x) < 0.01f : p.x > 0.1f);
    }

    [Fact]
    public void ElbeBexCarStopsWhenLetGoAndReversesNoFasterThanMaxSpeed()
    {
        Transform car = ElbeBexCar();
        // A fractional speed, let go, decays to a stop.
        Axis("Accel", 0.75f);
        Frames(25);
        Axis("Accel", 0);
        Frames(20);
        float z = car.position.z;
        Frames(10);
        // The release takes 20 frames, after which 10 more frames must leave z exactly unchanged.
        Assert.Equal(z, car.position.z);

        // Held in reverse, it backs up at maxSpeed, 0.5 a frame; let go, it stops.
        Axis("Accel", -1);
        Frames(150);
        z = car.position.z;
        Frames(10);
        // 10 frames at 0.5 a frame is 5 units, and the range allows up to 5.2.
        Assert.InRange(z - car.position.z, 5f, 5.2f);
        Axis("Accel", 0);
        Frames(60);
        z = car.position.z;
        Frames(10);
        Assert.Equal(z, car.position.z);
    }

    /// <summary>
    /// Builds a bare PlayerCarController with its steering pivot child 1.5 ahead of the body,
    /// reading the Steer and Accel axes with 0.1 deadzones.
    /// </summary>
    static Transform ElbeBexCar()
    {
        var car = new GameObject("elbe");
        var axle = new GameObject("steering axis");
        axle.transform.parent = car.transform;
        axle.transform.localPosition = new Vector3(0, 0, 1.5f);
        var player = car.AddComponent<PlayerCarController>();
        player.steeringAxisTransform = axle.transform;
        (player.steeringAxis, player.accelAxis) = ("Steer", "Accel");
        (player.steeringDeadzone, player.accelDeadzone, player.steeringAngle) = (0.1f, 0.1f, 30);
        (player.forwardForceFactor, player.maxSpeed) = (2, 50);
        return car.transform;
    }
}
