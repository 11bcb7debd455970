/*
 * Stops any object whose name starts with "Ball" on collision by zeroing its rigidbody velocity.
 */
using UnityEngine;



public class Magnit: MonoBehaviour
{
	void Start()
    {
    }

	void Update()
    {
    }

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			other.rigidbody.velocity = Vector3.zero;
		}
	}
}
