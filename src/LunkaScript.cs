/*
 * A ball hole that catches balls on a spring. When enabled and hit by an object named "Ball…", it
 * creates thePrefab once, connects its SpringJoint to the ball's rigidbody, renames the ball
 * "BallInLunka" and sends BallInLunka to the ball and to car and car2 if set. MyEnable switches
 * the open and closed state through the animation, the collider and a child LunkaHole.
 * OnTriggerStay slows very fast balls, and LoadScene spawns the stat menu with transparent sprites
 * after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LunkaScript : MonoBehaviour
{
    public GameObject statMenuPrefab;
    public GameObject thePrefab;

    public GameObject lunkaRotateObject;

    public string sceneName;

    public GameObject car;
    public GameObject car2;

    public bool myEnabled = true;

    private void Start()
    {
        tk2dAnimatedSprite spr = GetComponent<tk2dAnimatedSprite>();

        // MyEnable(false) plays no sound here because myEnabled is already false, and the
        // following Play("Closed") replaces the "Close" clip it starts.
        if (!myEnabled)
        {
            MyEnable(false);
            spr.Play("Closed");
        }
    }

    void Update()
	{
	
	}

    void OnTriggerEnter(Collider collider)
    {
		if ( collider.gameObject.name.StartsWith("Ball") && myEnabled)
        {
            Vector3 oldPos = collider.transform.position;
			// The ball sits 5 units in front of the hole while the joint is connected, then goes
			// back to oldPos.
			collider.gameObject.transform.position = transform.position + new Vector3(0, 0, -5);

            //create spring
            if(lunkaRotateObject == null)
            {
                lunkaRotateObject = Instantiate(thePrefab, transform.position, transform.rotation);
                if (lunkaRotateObject != null)
                {
                    SpringJoint joint = lunkaRotateObject.GetComponent<SpringJoint>();
                    if (joint != null)
                    {
                        joint.connectedBody = collider.gameObject.GetComponent<Rigidbody>();
                        collider.gameObject.name = "BallInLunka";
                        collider.gameObject.SendMessage("BallInLunka");

                        collider.transform.parent = null;

						// Spring and damper are both scaled by the same Ball.PhysicsMod() factor.
						joint.spring *= Ball.PhysicsMod();
						joint.damper *= Ball.PhysicsMod();
					}
				}

				lunkaRotateObject.transform.parent = transform;

				if(car != null)
                {
                    car.SendMessage("BallInLunka");
                }

                if (car2 != null)
                {
                    car2.SendMessage("BallInLunka");
                }
            }

            collider.transform.position = oldPos;

            GetComponent<AudioSource>().Play();
        }
    }

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("Ball"))
		{
			// && binds tighter than ||, and "BallInHole" also starts with "Ball", so balls named
			// "BallInHole…" are slowed even while the hole is disabled.
			if (other.gameObject.name.StartsWith("Ball") && myEnabled || other.gameObject.name.StartsWith("BallInHole"))
			{
				if (other.gameObject.transform.GetComponent<Rigidbody>().velocity.magnitude > 100)
				{
					// Each physics step above speed 100 removes 0.2%, so 200 becomes 199.6.
					other.gameObject.transform.GetComponent<Rigidbody>().velocity *= 0.998f;
				}
			}
		}
	}

	public void MyEnable( bool a_value)
    {
        tk2dAnimatedSprite spr = GetComponent<tk2dAnimatedSprite>();

        // The sound plays only when the state actually changes.
        if( a_value != myEnabled)
        {
            SoundManager.PlayAudio("end_close");
        }

		if ( a_value)
        {
            myEnabled = true;
            spr.Play("Open");
            GetComponent<Collider>().enabled = true;

            // Rigidbodies that have gone to sleep are woken so the balls move again once the hole
            // opens.
            GameObject [] balls = GameObject.FindGameObjectsWithTag("Ball");
            for (int i = 0; i < balls.Length; i++)
            {
                balls[i].GetComponent<Rigidbody>().WakeUp();
            }
        }
        else
        {
            myEnabled = false;
            spr.Play("Close");
            GetComponent<Collider>().enabled = false;

        }

        // The LunkaHole child is optional; its myEnable follows this hole's state.
        Transform holeTransform = transform.Find("LunkaHole");

        if (holeTransform != null)
        {
            LunkaHole holeScript = holeTransform.GetComponent<LunkaHole>();
            if (holeScript != null)
            {
                holeScript.myEnable = a_value;
            }
        }
    }

    public IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(1);

        GameObject statMenu = GameObject.Instantiate(statMenuPrefab);
        tk2dSprite[] sprites = statMenu.GetComponentsInChildren<tk2dSprite>();

        foreach (tk2dSprite spr in sprites)
        {
            Color temp = spr.color;
            temp.a = 0;
            spr.color = temp;
        }
    }
}
