/*
 * Door that slides open once myEnabled is set. Each frame it moves speed units per second along x
 * or y, picks a tk2d sprite frame from the distance covered, and after lenght units stops and
 * disables the linked DoorGear.
 */
using UnityEngine;


public class Door : MonoBehaviour
{
    public bool myEnabled = false;
    /// <summary>
    /// Recorded in Start; distance is measured as a straight line from here.
    /// </summary>
    Vector3 startPoint;
    public GameObject gear;
    public bool horizontal = false;
    public float lenght = 100;
    public float speed = 50;
	// Use this for initialization
	void Start ()
    {
        startPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(myEnabled)
        {
            if (horizontal)
            {
                transform.position += (new Vector3(speed, 0, 0))* Time.deltaTime;
            }
            else
            {
                transform.position += (new Vector3(0, speed, 0))* Time.deltaTime;
            }

            float travelled = (startPoint - transform.position).magnitude;
            // The cast applies to travelled before dividing, so this is integer division: 137.6
            // units gives 137 / 50 = 2 and the sprite "Door2".
            int numSprite = (int)travelled / 50;
            tk2dSprite mySprite = GetComponent<tk2dSprite>();

            mySprite.spriteId = mySprite.GetSpriteIdByName("Door" + numSprite.ToString("0"));

            // With speed 50 and lenght 100 the door runs about two seconds, showing Door0, Door1,
            // then Door2 as it passes 100 and stops.
            if(travelled >lenght)
            {
                myEnabled = false;
                if(gear!=null)
                {
                    DoorGear dg = gear.GetComponent<DoorGear>();
                    if(dg!=null)
                    {
                        dg.myEnabled = false;
                        AudioStop();

                    }
                }
            }
        }
    }

    void AudioPlay()
    {
        // Each audio helper returns silently when the object has no AudioSource or the source has
        // no clip.
        if (GetComponent<AudioSource>() == null) return;
        if (GetComponent<AudioSource>().clip == null) return;
        GetComponent<AudioSource>().Play();
        
    }

    void AudioStop()
    {
        if (GetComponent<AudioSource>() == null) return;
        if (GetComponent<AudioSource>().clip == null) return;
        GetComponent<AudioSource>().Stop();

    }
}
