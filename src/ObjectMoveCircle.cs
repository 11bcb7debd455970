/*
 * Orbits controlledObject around this object at radius, advancing currentAngle in radians by speed
 * per second, and turns it about z to follow the offset.
 */
using UnityEngine;
 
public class ObjectMoveCircle : MonoBehaviour
{
    public float currentAngle;
 
    public GameObject controlledObject;
 
    public float radius = 100f;
 
    public float speed = 1f;
 
    public float correctionAngle = 170f;
 
    void Start ()
    {
    }
 
    void Update ()
    {
        currentAngle += speed * Time.deltaTime;
        Vector3 pos = transform.position;
        Vector3 delta = Vector3.zero;
        delta.x = Mathf.Sin (currentAngle) * radius;
        delta.y = Mathf.Cos (currentAngle) * radius;

        if (controlledObject != null)
        {
            controlledObject.transform.position = pos + delta;
            // At angle 0 the offset is (0, radius) and Atan2 gives 90 degrees, so the default
            // correction yields a rotation of 260.
            float angle = Mathf.Atan2 (delta.y, delta.x);
            controlledObject.transform.rotation = Quaternion.AngleAxis (Mathf.Rad2Deg * angle + correctionAngle, Vector3.forward);
        }
    }
}
