using UnityEngine;

/// <summary>
/// Kills balls: a ball hitting the solid collider gets a spark at the contact and SetDead, and
/// after MyEnable a ball entering the now-trigger collider is destroyed outright, while myEnabled
/// is true.
/// </summary>
public class Lighting : MonoBehaviour {

	public GameObject iskraPrefab;
	bool myEnabled = true;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Whatever the value, the sprite fades, the collider becomes a trigger and the object is
	/// destroyed after 1 second. The value only decides whether balls entering during that second
	/// are destroyed.
	/// </summary>
	public void MyEnable(bool value)
	{
		tk2dBaseSprite tkSprite = GetComponent<tk2dBaseSprite>();
		myEnabled = value;
		tkSprite.SetAlpha(0.0f, -3.0f);
		Destroy(gameObject, 1.0f);
		GetComponent<Collider>().isTrigger = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.StartsWith("Ball") && myEnabled)
			Destroy(other.gameObject);
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball") && myEnabled)
		{
			Vector3 normal = other.contacts[0].normal;
			Vector3 hitPoint = other.contacts[0].point;
			// The spark angle points against the contact normal. For example, a normal of (0,1)
			// gives -90 degrees.
			float angleCollision = Mathf.Atan2(-normal.y, -normal.x);
			Quaternion rot = Quaternion.AngleAxis(angleCollision * Mathf.Rad2Deg, Vector3.forward);
			Instantiate(iskraPrefab, hitPoint + new Vector3(0.0f, 0.0f, -3.0f), rot);
			other.collider.gameObject.SendMessage("SetDead");
            SoundManager.PlayAudio("ball_dead_laser");
        }
	}

}
