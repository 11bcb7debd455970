/*
 * Wind volume of a fan. Balls entering the trigger are sent SetWind true and tracked; leaving
 * sends SetWind false. While a ball stays inside, each call adds velocity along the parent's up
 * direction scaled by power and Ball.PhysicsMod(). MyEnabled sets the flag, clears the tracked
 * balls when disabling, and switches the collider.
 */
using System.Collections.Generic;
using UnityEngine;


public class FanZone : MonoBehaviour
{
    public float power = 1.5f;
    public bool myEnabled = true;
    List<GameObject> ballsInside = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    public void MyEnabled(bool a_value)
    {
        myEnabled = a_value;
        // A disabled collider gets no trigger callbacks at all, so the balls inside leave the wind
        // here.
        if (!a_value)
        {
            foreach (GameObject ball in ballsInside)
            {
                if (ball != null)
                    ball.SendMessage("SetWind", false);
            }
            // Clearing means a later re-enable starts with no tracked balls.
            ballsInside.Clear();
        }
        GetComponent<Collider>().enabled = a_value;
    }

    void OnTriggerEnter(Collider other)
    {
        // Enter and exit match names starting with "Ball", while OnTriggerStay matches the "Ball"
        // tag.
        if (other.gameObject.name.StartsWith("Ball") && myEnabled == true)
        {
            
            other.gameObject.SendMessage("SetWind", true);
            ballsInside.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith("Ball") && myEnabled == true)
        {
            

            other.gameObject.SendMessage("SetWind", false);
            ballsInside.Remove(other.gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Ball")&& myEnabled == true)
        {
            // Velocity is added on every stay callback, so a ball speeds up the longer it remains
            // in the zone.
            other.gameObject.transform.GetComponent<Rigidbody >().velocity += (transform.parent.rotation * Vector3.up * power*Ball.PhysicsMod());
        }
    }
}
