using UnityEngine;

/// <summary>
/// Pulls Ball-tagged bodies toward its centre on trigger events and captures one within 20 units.
/// The captured ball moves to the HolePhysics layer, stops colliding with the other balls, is
/// placed at z -0.75, dimmed and shrunk, and its collider becomes solid. Every Button-tagged object
/// gets SetDisabled. After a capture, each frame destroys an object named LunkaRotateObject(Clone)
/// if one exists.
/// </summary>
public class LunkaHole : MonoBehaviour {

	private bool destroy = false;
	public bool myEnable = true;

	void Start () 
	{
	}
	
	void Update () 
	{
		if (destroy)
		{
			GameObject lunkaRotateObject = GameObject.Find("LunkaRotateObject(Clone)");
			if (lunkaRotateObject != null)
			{
				Destroy(lunkaRotateObject);
			}
		}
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
		if (other.gameObject.CompareTag("Ball") && myEnable)
		{
			float lenghtVelocity = other.GetComponent<Rigidbody>().velocity.magnitude;
			Vector3 otherPos = other.transform.position;
			Vector3 dir = transform.position - other.transform.position;
			// The pull is speed times power: 0.75 on entry, 0.25 each stay step and 1.0 on exit.
			other.GetComponent<Rigidbody>().velocity += dir.normalized * lenghtVelocity * power;
			if (lenghtVelocity < 100.0f)
			{
				lenghtVelocity += 0.05f;
			}
			// Only the direction changes. The speed stays, plus 0.05 when under 100.
			other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity.normalized * lenghtVelocity;
			if (dir.magnitude < 20.0f)
			{
				other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
				DisableButtons();
				// Collisions between the captured ball and every other Ball-tagged object are
				// ignored.
				GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
				for (int i = 0; i < balls.Length; ++i)
				{
					if (balls[i] != other.gameObject)
						Physics.IgnoreCollision(balls[i].GetComponent<Collider>(), other.gameObject.GetComponent<Collider>());
				}
                
				otherPos.z = -0.75f;
				other.transform.position = otherPos;

				tk2dSprite tkSprite = other.gameObject.GetComponent<tk2dSprite>();
				if (tkSprite != null)
				{
					tkSprite.SetLightness(0.7f, -1.5f);
					tkSprite.SetScale(0.85f, -1.0f);
				}

				other.isTrigger = false;
				destroy = true;
			}
		}
	}
	
	void DisableButtons()
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].SendMessage("SetDisabled");
		}
	}
	
}
