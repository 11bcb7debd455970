/*
 * Trigger that snaps a passing ball onto a fixed direction when its velocity already points within
 * difAngle degrees of it. The speed is kept; only the direction changes.
 */
using UnityEngine;
using System;


public class DirectionCorrector : MonoBehaviour
{
    public Vector3 direction = new Vector3(0, -1, 0);
    public float difAngle = 1;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

               
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name.StartsWith("Ball") )
        {
            float angleCurrent = (float)Math.Atan2(collider.GetComponent<Rigidbody >().velocity.y, collider.GetComponent<Rigidbody >().velocity.x);
            float angleTarget = (float)Math.Atan2(direction.y, direction.x);
            // With the default direction (0, -1) the target is -90 degrees; a velocity (0.01, -5)
            // is about -89.9 degrees, inside 1 degree, and becomes (0, -5.00001).
            if (Mathf.Abs(angleCurrent - angleTarget) < difAngle * Mathf.Deg2Rad)
            {
                collider.GetComponent<Rigidbody >().velocity = (direction.normalized * collider.GetComponent<Rigidbody >().velocity.magnitude);
            }
        }
    }
}
