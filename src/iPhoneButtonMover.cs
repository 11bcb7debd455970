/*
 * On phones, pushes the object horizontally away from x = 1024 by 283 units, or 107 when
 * DeviceUtil.width is below 1000. For example, x = 900 at width 800 becomes 793.
 */
using UnityEngine;

public class iPhoneButtonMover : MonoBehaviour
{
    void Start()
    {
        if (DeviceUtil.IsPhone())
        {
            float step = 283.0f;

            if (DeviceUtil.width < 1000)
            {
                step = 107.0f;
            }

            Vector3 pos = transform.position;

            if (pos.x < 1024)
            {
                pos.x -= step;
            }
            else
            {
                pos.x += step;
            }

            transform.position = pos;
        }

    }
}
