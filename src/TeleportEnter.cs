/*
 * Spins a teleport entry and draws a ball into it. When a ball enters, a prefab is spawned whose
 * SpringJoint pulls on the ball. While the ball stays inside, its sprites shrink and fade as it
 * nears the centre. Within 15 units the prefab is destroyed, and the ball is either launched from
 * exit or destroyed. A launched ball is renamed TeleportedBall and ignores collisions with the
 * exit's collider until TeleportExit restores them.
 */
using System;
using UnityEngine;

public class TeleportEnter : MonoBehaviour
{
	public GameObject exit;
	public GameObject thePrefab;
	public GameObject lunkaRotateObject;
	public bool myEnabled = true;
    public float speed = -100;
	private float angle;

	void Start()
	{
	}

    void Update()
	{	
		// The angle keeps growing and is not wrapped, which AngleAxis accepts.
		angle += Time.deltaTime * speed;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);	
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name.StartsWith("Ball")) 
		{
			if (myEnabled)
			{
                Vector3 originalPosition = collider.transform.position;
				// The ball sits at the centre, 5 units toward negative z, while the prefab is
				// created, and is then put back at originalPosition.
				collider.gameObject.transform.position = transform.position + new Vector3(0.0f, 0.0f, -5.0f);

				// Only one prefab exists at a time, so a ball entering while one is attached keeps
				// the existing joint.
				if (lunkaRotateObject == null)
				{
					lunkaRotateObject = (GameObject)Instantiate(thePrefab, transform.position, transform.rotation);
					if (lunkaRotateObject != null)
					{
						SpringJoint j = lunkaRotateObject.GetComponent<SpringJoint>();
						if (j != null)
						{
							j.connectedBody = collider.gameObject.GetComponent<Rigidbody>();
                            j.spring *= Ball.PhysicsMod();
                            j.damper *= Ball.PhysicsMod();
						}
					}
				}

				GetComponent<AudioSource>().Play();
                collider.transform.position = originalPosition;
			}
		}
	}
	
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("Ball")) 
		{
			if (myEnabled)
			{
				if (other.gameObject.transform.GetComponent<Rigidbody>().velocity.magnitude  > 100.0f)  
				{
                    // Above 100 units per second the 0.998 damping runs ceil(PhysicsMod) times, so
                    // 1.5 gives two passes and 0.998² of the speed.
                    int count = (int) Mathf.Ceil(Ball.PhysicsMod());
                    for (int i = 0; i < count; i++)
                    {
					    other.gameObject.transform.GetComponent<Rigidbody>().velocity = other.gameObject.transform.GetComponent<Rigidbody>().velocity * 0.998f;
                    }
				}
				
				float radiusLength = ((other.transform.position) - transform.position).magnitude; 
				// Scale is 0.25 + 0.75 × distance / 128, so 128 units gives 1 and the centre gives
				// 0.25. Colour and alpha use the same value.
				float radiusScale = radiusLength / 128.0f;
				radiusScale = radiusScale * 0.75f + 0.25f;
				tk2dSprite[] sprites = other.gameObject.GetComponentsInChildren<tk2dSprite>();
				for (int i = 0; i < sprites.Length; i++) 
				{
				    sprites[i].scale = new Vector3(radiusScale, radiusScale, 1.0f);
				    sprites[i].color = new Color(radiusScale, radiusScale, radiusScale, radiusScale);
				}
		
				if (radiusLength < 15.0f) 
				{
					Destroy(lunkaRotateObject);
					lunkaRotateObject = null;

					if (exit != null)
					{
					    float z = other.gameObject.transform.position.z;
					    Vector3 v = exit.transform.position;
					    v.z = z;
					    other.gameObject.transform.position = v;
					    for (int i = 0; i < sprites.Length; i++) 
					    {
						    sprites[i].scale = Vector3.one;
						    sprites[i].color = Color.white;
					    }
					    // Launches along the exit's local X axis at 1400 units per second.
					    other.GetComponent<Rigidbody>().velocity = exit.transform.rotation * Vector3.right * 1400.0f;				
					    other.name = "TeleportedBall";
					    Physics.IgnoreCollision(other.transform.GetComponent < Collider >(), exit.transform.GetComponent<Collider>());
					} 
					else
					{
						Destroy(other.gameObject);
					}
				} 
			} 
		} 
	} 
}
