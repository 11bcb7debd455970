/*
 * When a TeleportedBall leaves this trigger, plays a sound, renames it Ball(Clone) and restores
 * collisions with the parent's collider.
 */
using System;
using UnityEngine;

public class TeleportExit : MonoBehaviour
{
	void Start()
	{
	}

    void Update()
	{
	}

	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.StartsWith("TeleportedBall")) 
		{
			GetComponent<AudioSource>().Play();
			other.name = "Ball(Clone)";
			Physics.IgnoreCollision(other, transform.parent.transform.GetComponent<Collider>(), false);
		}
	}
}
