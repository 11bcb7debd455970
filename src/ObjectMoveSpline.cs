/*
 * Moves this object along a spline by a growing distance parameter and can turn it to face along
 * the path. Movement stops for good once it receives the BallInLunka message.
 */
using UnityEngine;
 
public class ObjectMoveSpline : MonoBehaviour
{
 
    public SplineComponent m_spline;
 
    public float m_position;
    public float m_speed = 100f;
    float rotateFactor = 1f;
    public bool isRotate = true;

    bool myEnable = true;
     
    void Update ()
    {
        if (!myEnable) return;
 
        m_position += m_speed * Time.deltaTime * rotateFactor;
         
        if (m_spline != null)
        {
            transform.position = m_spline.GetPosition (m_position);
 
            // Sampling 0.01 ahead gives the local path heading, and the -90 turns the object's up
            // axis onto it.
            Vector3 nextPosition = m_spline.GetPosition (m_position+0.01f);
            Vector3 delta = nextPosition - transform.position;
     
            if (isRotate == true)
            {
                float angle = Mathf.Atan2 (delta.y, delta.x);

                Quaternion targetQuaternion = Quaternion.AngleAxis (Mathf.Rad2Deg * angle - 90, Vector3.forward);
                // Turns at most 1.5 degrees per frame; travel runs at half speed until the facing
                // is within 1 degree.
                transform.rotation = Quaternion.RotateTowards (transform.rotation, targetQuaternion, 1.5f);

                if (Quaternion.Angle(transform.rotation, targetQuaternion) < 1)
                {
                    rotateFactor = 1;
                }
                else
                {
                    rotateFactor = 0.5f;
                }
            }
        }
    }

    void BallInLunka()
    {
        myEnable = false;
    }
}
