/*
 * Gently bends every Ball-tagged body in its trigger toward its center with a fixed pull factor of
 * 0.0025 and no enable flag.
 */
using UnityEngine;

public class MagnitZone: MonoBehaviour
{
	void Start()
    { 
    }

	void Update()
    {
    }

	void OnTriggerEnter(Collider other)
	{
		CorrectDirection(other, 0.0025f);
	}

	void OnTriggerStay(Collider other)
	{
		CorrectDirection(other, 0.0025f);
	}

	void OnTriggerExit(Collider other)
	{
		CorrectDirection(other, 0.0025f);
	}

	private void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.CompareTag("Ball"))
		{
			float oldVelocity = other.GetComponent<Rigidbody>().velocity.magnitude;
			Vector3 dir = transform.position - other.transform.position;

			other.GetComponent<Rigidbody>().velocity += dir.normalized * oldVelocity * power * Ball.PhysicsMod();

			// Speed creeps up by 0.05 per call only below 500; the final line keeps the steered
			// direction at that speed.
			if (oldVelocity < 500)
			{
				oldVelocity += 0.05f;
			}

			other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity.normalized * oldVelocity;
		}
	}
}
