// Stand-in for 2D Toolkit's UI scrollbar (tk2dUIScrollbar): a 0..1 value, OnScroll when it is set.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField] float value;

    public event System.Action<tk2dUIScrollbar> OnScroll;

    /// <summary>0..1. Setting it (as the user dragging would) fires OnScroll.</summary>
    public float Value
    {
        get { return value; }
        set
        {
            this.value = Clamp01(value);
            if (OnScroll != null)
                OnScroll(this);
        }
    }

    public void SetScrollPercentWithoutEvent(float percent)
    {
        value = Clamp01(percent);
    }

    static float Clamp01(float v)
    {
        if (float.IsNaN(v) || v < 0) return 0;
        return v > 1 ? 1 : v;
    }
}
