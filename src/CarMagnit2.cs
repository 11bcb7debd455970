/*
 * Same spline follower as CarMagnit, with a simpler catch. Update moves the object along m_spline
 * and turns it toward the travel direction, advancing at half speed while more than 1 degree off.
 * A colliding ball whose name starts with "Ball(" is stopped, parented to this object and marked
 * magnited. BallInLunka disables catching, has the child "Sphere" zone release its balls and
 * unparents all Ball-tagged objects.
 */
using UnityEngine;


public class CarMagnit2 : MonoBehaviour
{
    public SplineComponent m_spline;
    public float m_position;
    public float m_speed = 100f;
    float rotateFactor = 1;
    float rorateSpeed = 1.5f;
    public bool isRotate = true;
    bool myEnabled = true;

    // Use this for initialization
    void Start ()
    {
        if(DeviceUtil.IsSlow())
        {
            rorateSpeed = 10;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Advances by m_speed per second, halved while the last turn step left the heading more
        // than 1 degree off.
        m_position += m_speed * Time.deltaTime * rotateFactor;
        if (m_spline != null)
        {
            transform.position = m_spline.GetPosition(m_position);
            Vector3 delta = m_spline.GetPosition(m_position + 0.01f) - transform.position;
            if (isRotate)
            {
                float angle = Mathf.Atan2(delta.y, delta.x);
                Quaternion q = Quaternion.AngleAxis(Mathf.Rad2Deg * angle - 90, Vector3.forward);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, q, rorateSpeed);
                if (Quaternion.Angle(transform.rotation, q) < 1)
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

    void OnCollisionEnter(Collision other)
    {
        // No joint is made and the ball keeps its name, so it stays in the zone's list and still
        // matches "Ball(" on later hits.
        if (  other.gameObject.name.StartsWith("Ball(") && myEnabled)
        {
            other.rigidbody.velocity= Vector3.zero;
            
            // Parenting makes the ball follow the object's position and rotation as it moves along
            // the spline.
            other.transform.parent = transform;

            Ball ball = other.gameObject.GetComponent<Ball >();
            if(ball!=null)
            {
                ball.magnited = true;
            }
        }
    }

    void BallInLunka()
    {
        myEnabled = false;
        Transform sphere = transform.Find("Sphere");
        if(sphere != null)
        {
            CarMagnitZone cmz = sphere.GetComponent<CarMagnitZone>();
            if(cmz!=null)
            {
                cmz.RemoveFromList();
            }
            
        }

        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i].transform.parent =null;
        }
        
    }
}
