/*
 * Opens the debug panel after a touch gesture. Each frame the touch count is compared with the
 * last one; on a change the new count is appended as digits to a string trimmed to its last five
 * characters.
 */
using UnityEngine;

public class SRDebuggerHook :MonoBehaviour
{
    int    oldTochCount =0;
    string touches = string.Empty;
    int    MaxLength = 5;

    void Start()
    {
        // Keeps this hook alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        AddTouches();
    }

    void AddTouches()
    {
        if (Input.touchCount == oldTochCount)
        {
            return;
        }
        oldTochCount = Input.touchCount;
        // Counts of ten or more append two digits.
        touches += (oldTochCount).ToString();
        if (touches.Length > MaxLength)
        {
            touches = touches.Substring(touches.Length - MaxLength, MaxLength);
        }
        // Changes of finger count reading 3, 4, 3, 4, 3 open the panel.
        if (touches.Equals("34343"))
        {
            SRDebug.Instance.ShowDebugPanel(true);
        }
    }

}
