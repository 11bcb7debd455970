using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gamepad navigation among on-screen buttons. Active buttons register in Start; the first one
/// registered while none is selected becomes selected. JoystickControl moves the selection with
/// the horizontal axis, one step per push, to the nearest button after or before it in
/// MyCompare order.
/// </summary>
public class baseGamepad : MonoBehaviour
{
    // False for buttons that cannot be chosen (locked levels); they are never registered.
    public bool myActive = true;

    public static baseGamepad selected;

    // Lets one A/Start press through; armed again once both buttons are released.
    protected static bool buttonActive = true;

    // Every registered button, across scenes; destroyed ones are skipped and dropped.
    static List<baseGamepad> buttons = new List<baseGamepad>();

    // The axis must come back to the centre before the next move.
    static bool axisCentred = true;

    protected void Start()
    {
        if (!myActive) {
            return;
        }

        buttons.RemoveAll(b => b == null);
        if (!buttons.Contains(this)) {
            buttons.Add(this);
        }

        // A destroyed selected button also compares equal to null.
        if (selected == null) {
            selected = this;
        }
    }

    /// <summary>
    /// Orders this button against selected: positive when it comes after it. By default by x
    /// position (rounded, at least 1 apart when they differ); 0 without a selected button.
    /// </summary>
    public virtual int MyCompare()
    {
        if (selected == null) {
            return 0;
        }

        float delta = transform.position.x - selected.transform.position.x;
        if (delta > 0f) {
            return Mathf.Max(1, Mathf.RoundToInt(delta));
        }
        if (delta < 0f) {
            return Mathf.Min(-1, Mathf.RoundToInt(delta));
        }
        return 0;
    }

    public void JoystickControl()
    {
        if (!Input.GetButton("BUTTON_A") && !Input.GetButton("BUTTON_START")) {
            buttonActive = true;
        }

        float horizontal = Input.GetAxisRaw("Horizontal");
        if (Mathf.Abs(horizontal) <= 0.5f) {
            axisCentred = true;
            return;
        }

        if (!axisCentred) {
            return;
        }
        axisCentred = false;

        if (selected == null) {
            return;
        }

        // Backward moves look at the negated order, so both ways take the smallest positive value.
        int direction = horizontal > 0f ? 1 : -1;
        baseGamepad best = null;
        int bestValue = 0;

        foreach (baseGamepad candidate in buttons.ToArray())
        {
            if ((candidate == null) || (candidate == selected) || !candidate.myActive) {
                continue;
            }
            if (!candidate.gameObject.activeInHierarchy) {
                continue;
            }

            // MyCompare orders the candidate against the current selected button.
            int value = candidate.MyCompare() * direction;
            if ((value > 0) && ((best == null) || (value < bestValue))) {
                best = candidate;
                bestValue = value;
            }
        }

        if (best != null) {
            selected = best;
        }
    }

    public virtual void OnButtonPressed() { }
}
