/*
 * Turns a fan on or off. MyEnable switches the tk2d animation and the audio, wakes every
 * Ball-tagged rigidbody when turning on, and passes the state to the child "FanZone", which
 * applies the wind. Start calls it with the inspector value so the initial state is applied.
 */
using UnityEngine;


public class Fan : MonoBehaviour
{
    public bool myEnabled = true;
	// Use this for initialization
	void Start () 
    {
        MyEnable(myEnabled);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void MyEnable(bool a_value)
    {
        // The sprite is used without a null check, so this object needs a tk2dAnimatedSprite.
        tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();

        if (a_value == true)
        {
            myEnabled = true;
            sprite.Play("Enabled");
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Play();
            }
            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            for (int i = 0; i < balls.Length; i++)
            {
                // Waking resting balls lets them respond again once the wind starts.
                balls[i].GetComponent<Rigidbody >().WakeUp();
            }

        }
        else
        {
            myEnabled = false;
            sprite.Play("Disabled");
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Stop();
            }
        }

        // The zone is optional: a missing child or component just skips this step.
        Transform zone = transform.Find("FanZone");
        if (zone != null)
        {
            FanZone fz = zone.GetComponent<FanZone>();
            if (fz != null)
            {
                fz.MyEnabled(a_value);
            }

        }
    }
}
