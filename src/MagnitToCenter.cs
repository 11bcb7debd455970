/*
 * While myEnabled is set, steers Ball-tagged bodies in its trigger toward its center, with pull
 * factor 0.05 inside and 1.0 on exit.
 */
using UnityEngine;

public class MagnitToCenter : MonoBehaviour
{
    public bool myEnabled = true;

	void Start()
    {
	}

	void Update()
    {
    }

	void OnTriggerEnter(Collider other)
	{
        CorrectDirection(other, 0.05f);
	}

	void OnTriggerStay(Collider other)
	{
        CorrectDirection(other, 0.05f);
    }

	void OnTriggerExit(Collider other)
	{
        CorrectDirection(other, 1.0f);
	}

	private void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.CompareTag("Ball") && myEnabled)
		{
			float oldVelocity = other.GetComponent<Rigidbody>().velocity.magnitude;
			Vector3 dir = transform.position - other.transform.position;

			// The pull grows with the current speed; the rescale below then keeps only the new
			// direction.
			other.GetComponent<Rigidbody>().velocity += dir.normalized * oldVelocity * power * Ball.PhysicsMod();

			// Speed rises by 0.05 per call only below 100: 50 becomes 50.05, and 150 stays 150.
			if (oldVelocity < 100)
			{
				oldVelocity += 0.05f;
			}

			other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity.normalized * oldVelocity;
		}
	}
}
