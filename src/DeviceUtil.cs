/*
 * Static screen and device helpers. Init stores the screen size ordered so width is the larger
 * side. Platform returns a fixed string, while IsPhone and IsSlow return private flags initialised
 * to false.
 */
using UnityEngine;

public class DeviceUtil : MonoBehaviour
{
    public static float width = 0;
    public static float height = 0;
    static bool slow = false;
    static bool isPhone = false;

    public static void Init()
    {
        width = Screen.width;
        height = Screen.height;
        // A 720 by 1280 screen is stored as width 1280, height 720, so callers get landscape order
        // in either orientation.
        SafeSwap(ref width, ref height);
    }

    static void SafeSwap(ref float a, ref float b)
    {
        if (a < b)
        {
            Swap(ref a, ref b);
        }
    }

    static void Swap(ref float a, ref float b)
    {
        float temp = a;
        a = b;
        b = temp;
    }

    public static string Platform()
    {
        return "4x";
    }

    public static bool IsPhone()
    {
        return isPhone;
    }

    public static bool IsSlow()
    {
        return slow;
    }
}
