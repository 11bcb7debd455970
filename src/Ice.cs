/*
 * When a ball hits it, spawns thePrefab at its own place and an iceBall at the ball's place moving
 * opposite to the ball's velocity, then destroys itself once the ball leaves contact.
 */
using UnityEngine;

public class Ice : MonoBehaviour {

	public GameObject thePrefab;
	public GameObject iceBall;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			Instantiate(thePrefab, gameObject.transform.position, gameObject.transform.rotation);
			GameObject ice = Instantiate(iceBall, other.gameObject.transform.position, other.gameObject.transform.rotation);
			ice.GetComponent<Rigidbody>().velocity = -other.rigidbody.velocity;
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			Destroy(gameObject);
		}
	}
}
