// Stand-in for 2D Toolkit's UI scrollable area (tk2dUIScrollableArea): content length and its scrollbar.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public tk2dUIScrollbar scrollBar;
}
