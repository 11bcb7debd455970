/*
 * Plays the "Explose" animation and sound once, with a random pitch, and destroys the object when
 * the animation finishes.
 */
using UnityEngine;


public class Explosion : MonoBehaviour
{
	void Start () 
    {
	    tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();

		if (sprite != null) 
        {
			sprite.Play ("Explose");
			// Destruction happens only through this callback when the animation completes.
			sprite.animationCompleteDelegate = HitCompleteDelegate;				
		}

        AudioSource clone=SoundManager.PlayAudio("Explose", 0.75f);
        if(clone!=null)
        {
            // Random.value lies in 0..1, so the pitch lies between 0.75 and 1.25.
            clone.pitch = 1 + (Random.value - 0.5f) * 0.5f;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

	void HitCompleteDelegate (tk2dAnimatedSprite sprite, int clipId) 
	{
        Destroy(gameObject);
    }

	
}
