/*
 * When a Ball enters this trigger already heading nearly toward targetPosition, its course is
 * snapped straight onto that point.
 */
using UnityEngine;
 
public class PathCorrector : MonoBehaviour
{
    public Vector3 targetPosition;
    public float difAngle = 1f;
 
    // Use this for initialization
    void Start ()
    {
 
    }
 
    // Update is called once per frame
    void Update ()
    {
 
    }

    void OnTriggerEnter (Collider collider)
    {
        if (collider.gameObject.name.StartsWith ("Ball"))
        {
            Rigidbody ballRigidbody = collider.GetComponent<Rigidbody> ();

            float ballAngle = Mathf.Atan2 (ballRigidbody.velocity.y, ballRigidbody.velocity.x);

            Vector3 targetDirection = targetPosition - ballRigidbody.position;
            float targetAngle = Mathf.Atan2 (targetDirection.y, targetDirection.x);

            // DeltaAngle handles wraparound, so headings of 179 and -179 degrees differ by 2; a
            // match redirects the velocity at the target and keeps its speed.
            if (Mathf.Abs (Mathf.DeltaAngle (ballAngle * Mathf.Rad2Deg, targetAngle * Mathf.Rad2Deg)) < difAngle)
            {
                ballRigidbody.velocity = targetDirection.normalized * ballRigidbody.velocity.magnitude;
            }
        }
    }
}
