// Stand-in for 2D Toolkit's UI item (tk2dUIItem): a clickable button; the host clicks it with Click().
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event System.Action OnClick;

    /// <summary>Host: a click on the item, as the user would make it.</summary>
    public void Click()
    {
        if (OnClick != null)
            OnClick();
    }
}
