/*
 * Pulls balls toward the hole's centre on every trigger event by bending their direction while
 * keeping their speed, and captures a ball that comes within 24 units. The most recently captured
 * ball is remembered. When any other collider later touches the trigger, that earlier ball is
 * turned into a trigger and faded out.
 */
using UnityEngine;

public class HoleRound : MonoBehaviour {

	public GameObject ballInLunka = null;
	public bool myEnabled = true;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnTriggerEnter (Collider other)
	{
		CorrectDirection(other, 0.75f);
	}
	
	void OnTriggerStay (Collider other)
	{
		CorrectDirection(other, 0.25f);
	}

	void OnTriggerExit (Collider other)
	{
		CorrectDirection(other, 1.0f);
	}

	void CorrectDirection(Collider other, float power)
	{
		if ((ballInLunka != null) && (ballInLunka != other.gameObject))
		{
			ballInLunka.GetComponent<Collider>().isTrigger = true;
			tk2dSprite tkSprite = ballInLunka.GetComponent<tk2dSprite>();
			if (tkSprite != null)
			{
				tkSprite.SetAlpha(0.0f, -2.0f);
			}
		}

		if (other.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			float lenghtVelocity = other.GetComponent<Rigidbody>().velocity.magnitude;
			Vector3 dir = transform.position - other.transform.position;
			// The pull is the ball's own speed times power, so entry bends hard (0.75), each stay
			// step bends gently (0.25) and exit pulls fully (1.0).
			other.GetComponent<Rigidbody>().velocity += dir.normalized * lenghtVelocity * power;
			if (lenghtVelocity < 100.0f)
			{
				lenghtVelocity += 0.05f;
			}
			// Renormalising keeps the old speed, plus 0.05 when under 100, so only the direction
			// changes. For example, speed 10 becomes 10.05.
			other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity.normalized * lenghtVelocity;

			// Within 24 units the ball is captured: its sound stops, the hole sound plays once, it
			// moves to HolePhysics, and it is dimmed and shrunk.
			if (dir.magnitude < 24.0f)
			{
				other.gameObject.SendMessage("StopSound");
				// The hole sound plays only when a different ball is captured, not on every stay
				// step of the same ball.
				if (ballInLunka != other.gameObject)
					GetComponent<AudioSource>().Play();
				other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");

				tk2dSprite tkSprite = other.gameObject.GetComponent<tk2dSprite>();
				if (tkSprite != null)
				{
					tkSprite.SetLightness(0.7f, -1.5f);
					tkSprite.SetScale(0.85f, -1.0f);
				}

				ballInLunka = other.gameObject;
			}
		}
	}

}
