/*
 * Moves an object along a SplineComponent and, when a ball hits it, holds that ball with a
 * SpringJoint from a spawned prefab. Update advances m_position each frame, places the object on
 * the spline and turns it toward the spline's direction, halving the advance while the turn is
 * unfinished. OnCollisionEnter attaches the ball, marks its Ball component as magnited and takes
 * it off the pull list of the child "Sphere" CarMagnitZone. BallInLunka stops further attaching,
 * has the zone release its balls, unparents every Ball-tagged object and destroys the joint
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;


public class CarMagnit : MonoBehaviour
{
    public SplineComponent m_spline;
    public float m_position;
    public GameObject thePrefab;
    public float m_speed = 100f;
    /// <summary>
    /// Speed multiplier set after each turn step: 1 once the heading is within 1 degree of the
    /// target, 0.5 otherwise. It takes effect on the next frame's advance.
    /// </summary>
    float rotateFactor = 1;
    /// <summary>
    /// Every prefab clone made in OnCollisionEnter, kept so BallInLunka can destroy them.
    /// </summary>
    List<GameObject> jointClones=new List<GameObject>();
    /// <summary>
    /// Largest turn per frame in degrees. The step is per frame, not per second, so Start raises it
    /// to 10 on devices DeviceUtil reports as slow.
    /// </summary>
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
        // With m_speed 100 the position advances 100 units per second while aligned and 50 while
        // still turning.
        m_position += m_speed * Time.deltaTime * rotateFactor;
        if (m_spline != null)
        {
            transform.position = m_spline.GetPosition(m_position);
            // Direction of travel, taken from a point 0.01 further along the spline.
            Vector3 delta = m_spline.GetPosition(m_position + 0.01f) - transform.position;
            if (isRotate)
            {
                float angle = Mathf.Atan2(delta.y, delta.x);
                // Subtracting 90 points the local up axis along the travel direction: up sits at
                // 90 degrees, so rotating by angle minus 90 brings it to angle.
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
        other.rigidbody.velocity = Vector3.zero;
        if (  other.gameObject.name.StartsWith("Ball(") && myEnabled)
        {
            Vector3 ballPosition = other.transform.position;
            Transform sphere = transform.Find("Sphere");
            // The ball is moved onto the car while the joint object is created, then put back
            // where it hit once attaching is done.
            other.gameObject.transform.position= transform.position;
            other.rigidbody.velocity= Vector3.zero;
            GameObject clone = Instantiate(thePrefab, transform.position,transform.rotation);
            if(clone!=null)
            {
                SpringJoint joint = clone.GetComponent<SpringJoint>();
                if(joint!=null)
                {
                    joint.connectedBody = other.gameObject.GetComponent<Rigidbody >();
                    // After the rename the "Ball(" test fails for this ball, both here and in
                    // CarMagnitZone.
                    other.gameObject.name = "BallOnCar";
                    other.transform.parent = transform;
                }
                clone.transform.parent = transform;
                jointClones.Add(clone);
                Ball ball = other.gameObject.GetComponent<Ball >();
                if(ball!=null)
                {
                    ball.magnited = true;
                }
                if(sphere!=null)
                {
                    CarMagnitZone cmz = sphere.GetComponent<CarMagnitZone>();
                    if( cmz!=null)
                    {
                        // Otherwise the zone's FixedUpdate would keep pulling the attached ball
                        // toward its centre.
                        cmz.RemoveFromList(other.gameObject);
                    }
                }
            }

            other.transform.position = ballPosition;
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

        foreach(GameObject element in jointClones)
        {
            Destroy(element);
        }
        
    }
}
