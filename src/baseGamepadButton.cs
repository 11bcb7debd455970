using UnityEngine;

/// <summary>
/// A plain on-screen button that takes part in gamepad navigation. In joystick mode the selected
/// one pulses obj's scale and a press of A or Start sends this object OnButtonPressed.
/// </summary>
public class baseGamepadButton : baseGamepad
{
    // The transform that shows the selection (derived buttons set their own).
    public Transform obj;

    protected void Update()
    {
        if (!baseGamepadSingleton.UseJoystick) {
            return;
        }

        if (selected == this)
        {
            // The selected button pulses between scales 0.95 and 1.05.
            if (obj != null) {
                float scale = 1f + Mathf.Sin(Time.timeSinceLevelLoad * 4f) * 0.05f;
                obj.localScale = new Vector3(scale, scale, 1f);
            }

            if (buttonActive && (Input.GetButton("BUTTON_A") || Input.GetButton("BUTTON_START")))
            {
                // Cleared before sending: one press, one message.
                buttonActive = false;
                SendMessage("OnButtonPressed");
            }
            else
            {
                JoystickControl();
            }
        }
        else if (obj != null)
        {
            obj.localScale = Vector3.one;
        }
    }
}
