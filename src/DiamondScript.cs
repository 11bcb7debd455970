/*
 * Collectible that pops and vanishes when a ball touches it. A static count, raised in each
 * instance's Start, tracks how many diamonds remain and picks the pickup sound. The hit starts an
 * iTween scale-up whose completion callback scales to zero, whose own callback destroys the
 * object.
 */
using UnityEngine;


public class DiamondScript : MonoBehaviour
{
    bool myEnabled = true;
    /// <summary>
    /// Shared by all instances: incremented once per Start and decremented once per collected
    /// diamond.
    /// </summary>
    public static int count=0;
	// Use this for initialization
	void Start ()
    {
        ++count;
	}

    // Update is called once per frame
    void Update()
    {

               
    }

    void OnTriggerEnter(Collider collider)
    {
        // The "Ball" prefix matches both "Ball(Clone)" and "BallOnCar", and myEnabled makes each
        // diamond count only once.
        if (collider.gameObject.name.StartsWith("Ball") && myEnabled )
        {
            myEnabled = false;

            iTween.ScaleBy(gameObject, iTween.Hash("x", 1.4, "y", 1.4, "easeType", "easeOutCubic", "speed", 5, "oncomplete", "OnTweenComplete"));
            // The sound is chosen before decrementing: with three diamonds the pickups play
            // Diamond1, Diamond2, then Diamond3 for the last.
            if (count == 2)
            {
                SoundManager.PlayAudio("Diamond2", 0.35f);
            } else if (count == 1)
            {
                SoundManager.PlayAudio("Diamond3", 0.35f);
            }
            else
            {
                SoundManager.PlayAudio("Diamond1", 0.35f);
            }
            --count;

        }
    }

    void OnTweenComplete()
    {
        iTween.ScaleBy(gameObject, iTween.Hash("x", 0.0, "y", 0.0, "easeType", "easeOutCubic", "speed", 3, "oncomplete", "OnTweenComplete2"));
    }

    void OnTweenComplete2()
    {
        Destroy(gameObject);
    }

}
