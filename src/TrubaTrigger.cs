/*
 * Links two trigger zones into a pipe: a ball entering one is steered to its centre, then moved
 * out of the other zone at a fixed speed. Both zones record that ball, so neither steers or sends
 * it again until it leaves. Collision with the parent's collider is ignored while it passes.
 */
using UnityEngine;

public class TrubaTrigger : MonoBehaviour
{
	public GameObject otherTrigger;
	public GameObject ball;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider other) {
		CorrectDirection(other, 1);
		// A ball just sent here is recorded in ball, so it arrives without the teleport-in sound.
		if (other.gameObject.name.StartsWith("Ball") && (ball != other.gameObject))
		{
			SoundManager.PlayAudio("TeleportIn");
		}
	}
	void OnTriggerStay(Collider other) {
		CorrectDirection(other, 1);
		if (other.gameObject.name.StartsWith("Ball") && (ball != other.gameObject))
		{
			// Within 30 units of the centre, the ball is moved to the other zone, keeping its own
			// z, and launched at 1400 along that zone's local right.
			if ((this.transform.position - other.transform.position).magnitude < 30)
			{
				other.GetComponent<Rigidbody>().velocity = otherTrigger.transform.rotation * Vector3.right * 1400;
				
				Vector3 new_position = otherTrigger.transform.position;
				new_position.z = other.transform.position.z;
				other.transform.position = new_position;
				
				ball = other.gameObject;
				TrubaTrigger otherTruba = otherTrigger.GetComponent<TrubaTrigger>();
				if (otherTruba != null)
				{
					otherTruba.ball = other.gameObject;
				}
			}
		}
	}
	void OnTriggerExit(Collider other) {
		// Collision with the parent's collider returns only once the other zone no longer holds
		// the ball either.
		if (other.gameObject.name.StartsWith("Ball") && (ball == other.gameObject))
		{
			ball = null;
			TrubaTrigger otherTruba = otherTrigger.GetComponent<TrubaTrigger>();
			if ((otherTruba != null)&&(otherTruba.ball == null))
			{
				Physics.IgnoreCollision(this.transform.parent.GetComponent<Collider>(),other, false);
			}
		}
	}
	
	private void CorrectDirection(Collider other, float power)
	{
		if (other.gameObject.name.StartsWith("Ball") && (ball != other.gameObject))
		{
			// Keeps the current speed but adds 0.5 below 100, so a slow ball still reaches the
			// centre.
			float spd = other.GetComponent<Rigidbody>().velocity.magnitude;
			if (spd < 100) spd += 0.5f;
			Vector3 to_center = this.transform.position - other.transform.position;
			other.GetComponent<Rigidbody>().velocity = to_center.normalized * spd;
			
			Physics.IgnoreCollision(this.transform.parent.GetComponent<Collider>(), 
			                        other);
		}
	}
}
