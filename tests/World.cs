using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene with no joystick pressed.
/// </summary>
public abstract class World : IDisposable
{
    static readonly HashSet<string> pressed = new HashSet<string>();

    protected World()
    {
        foreach (string axis in pressed) Input.SetAxis(axis, 0);
        Input.SetJoystickNames();
        SceneManager.LoadScene(0);
        Engine.Step(0);
    }

    public void Dispose() { }

    protected static void Axis(string name, float value)
    {
        pressed.Add(name);
        Input.SetAxis(name, value);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(0.02f);
    }

    // The car as the race has it: CarUserControl, its CarController and a wiper's animator.
    protected static CarUserControl Car()
    {
        var car = new GameObject("car") { tag = "Player" };
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        var control = car.AddComponent<CarUserControl>();
        control.wiperAnimator = car.AddComponent<Animator>();
        return control;
    }
}
