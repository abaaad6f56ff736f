using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene with no joystick pressed.
/// </summary>
public abstract class World
{
    static readonly HashSet<string> pressed = new HashSet<string>();

    protected World() => Clear();

    protected static void Clear()
    {
        foreach (string axis in pressed) Input.SetAxis(axis, 0);
        Input.SetJoystickNames();
        SceneManager.LoadScene(0);
        Engine.Step(0);
    }

    protected static void Axis(string name, float value)
    {
        pressed.Add(name);
        Input.SetAxis(name, value);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(0.02f);
    }
}
