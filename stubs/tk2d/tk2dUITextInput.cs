// Stand-in for 2D Toolkit's UI text input (tk2dUITextInput): text set by code silently, typing fires OnTextChange.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
    [SerializeField] string text = string.Empty;

    public event System.Action<tk2dUITextInput> OnTextChange;

    /// <summary>Setting the text from code does not fire OnTextChange.</summary>
    public string Text
    {
        get { return text ?? string.Empty; }
        set { text = value ?? string.Empty; }
    }

    /// <summary>Gives the field the keyboard focus; the host types with TypeText.</summary>
    public void InputSelected()
    {
    }

    /// <summary>Host: the user's typing leaves the field holding newText; fires OnTextChange.</summary>
    public void TypeText(string newText)
    {
        Text = newText;
        if (OnTextChange != null)
            OnTextChange(this);
    }
}
