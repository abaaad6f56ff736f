/*
 * Declares the input axis names of four joysticks as four enums, one per joystick, each member
 * named with its joystick's two-digit prefix and a stick, trigger or button.
 */
namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// The input axis names of each joystick; CarUserControl reads them with ToString().
    /// </summary>
    public static class InputController
    {
        /// <summary>
        /// Only this enum has a Back member, so it has eleven members where the other three have
        /// ten.
        /// </summary>
        public enum Joystick01
        {
            Joy01_LeftStickX, Joy01_RightStickY, Joy01_LeftTrigger, Joy01_RightTrigger,
            Joy01_A, Joy01_B, Joy01_X, Joy01_Y, Joy01_LeftBumper, Joy01_RightBumper, Joy01_Back
        }

        public enum Joystick02
        {
            Joy02_LeftStickX, Joy02_RightStickY, Joy02_LeftTrigger, Joy02_RightTrigger,
            Joy02_A, Joy02_B, Joy02_X, Joy02_Y, Joy02_LeftBumper, Joy02_RightBumper
        }

        public enum Joystick03
        {
            Joy03_LeftStickX, Joy03_RightStickY, Joy03_LeftTrigger, Joy03_RightTrigger,
            Joy03_A, Joy03_B, Joy03_X, Joy03_Y, Joy03_LeftBumper, Joy03_RightBumper
        }

        public enum Joystick04
        {
            Joy04_LeftStickX, Joy04_RightStickY, Joy04_LeftTrigger, Joy04_RightTrigger,
            Joy04_A, Joy04_B, Joy04_X, Joy04_Y, Joy04_LeftBumper, Joy04_RightBumper
        }
    }
}
