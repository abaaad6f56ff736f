using UnityEngine;

/// <summary>
/// Helpers shared by the car scripts.
/// </summary>
public static class CommonTools
{
    /// <summary>
    /// Maps value linearly from fromLow..fromHigh onto toLow..toHigh, without clamping.
    /// </summary>
    public static float MapValue(float value, float fromLow, float fromHigh, float toLow, float toHigh)
    {
        return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
    }

    public static void ListConnectedControllers()
    {
        foreach (string name in Input.GetJoystickNames())
        {
            Debug.Log("connected controller: " + name);
        }
    }
}
