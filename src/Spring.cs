/*
 * When an object whose name starts with "Ball" stops touching the spring, plays the jump animation
 * and sound and relaunches the ball along its current direction at speed 1400.
 */
using UnityEngine;

public class Spring : MonoBehaviour {

	void Start () {	
	}
	
	void Update () {	
	}

	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name.StartsWith("Ball"))
		{
			tk2dAnimatedSprite aSprite = GetComponent<tk2dAnimatedSprite>();
			aSprite.Play("Jump");

			GetComponent<AudioSource>().Play();

			// A zero velocity stays zero, because the normalized form of a zero vector is zero.
			other.rigidbody.velocity=other.rigidbody.velocity.normalized*1400;
		}
	}
}
