// Stand-in for 2D Toolkit's UI toggle button (tk2dUIToggleButton): on/off state, OnToggle on change.
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
    [SerializeField] bool isOn;
    // The group this button belongs to, set by the group.
    [SerializeField] tk2dUIToggleButtonGroup group;

    public event System.Action<tk2dUIToggleButton> OnToggle;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value)
                return;
            isOn = value;
            if (OnToggle != null)
                OnToggle(this);
        }
    }

    public tk2dUIToggleButtonGroup Group
    {
        get { return group; }
        set { group = value; }
    }

    /// <summary>Host: a click on the button. Inside a group it becomes the selected one; alone it flips.</summary>
    public void Click()
    {
        if (group != null && group.IndexOf(this) >= 0)
            group.Select(this);
        else
            IsOn = !IsOn;
    }

    // Sets the state without firing OnToggle (used by the group's Setup).
    internal void SetOnWithoutEvent(bool value)
    {
        isOn = value;
    }
}
