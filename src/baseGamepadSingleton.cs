using UnityEngine;

/// <summary>
/// Tells whether a gamepad is connected.
/// </summary>
public class baseGamepadSingleton : MonoBehaviour
{
    /// <summary>
    /// True when the engine lists a joystick with a non-empty name.
    /// </summary>
    public static bool UseJoystick
    {
        get
        {
            string[] names = Input.GetJoystickNames();
            if (names == null) {
                return false;
            }
            foreach (string n in names) {
                if (!string.IsNullOrEmpty(n)) {
                    return true;
                }
            }
            return false;
        }
    }
}
