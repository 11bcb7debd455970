/*
 * Close button for a help panel: a press records the time in TouchManager.lastFireTime and
 * destroys the parent object.
 */
using UnityEngine;

public class buttonCloseHelp : baseGamepadButton
{
    public void Start()
    {
        base.Start();
        this.obj = transform;
    }
    
    void OnButtonPressed()
    {
        TouchManager.lastFireTime = Time.realtimeSinceStartup;

        Transform parent = transform.parent;
        
        if (parent != null)
        {
            Destroy(parent.gameObject);
        }
    }
}
