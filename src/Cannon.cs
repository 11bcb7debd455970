using UnityEngine;
using System;

public class Cannon : MonoBehaviour {
	public GameObject thePrefab; // the gameObject we wish to shoot    	

	public float nextFire; // the time of our next shot
    private float power = 1e6f;

    private float timer;

    public float fireDelay = 2f;

	void Start () {
		// A nextFire of 0 gets a random first shot within 2 s.
		if (nextFire == 0) {
			nextFire = UnityEngine.Random.value * 2;
		}
	}

	void Update () {
        timer += Time.deltaTime;

		// if our time is passed our nextFire time, we fire!  
		if (timer > nextFire) {
			// Then it fires every fireDelay seconds of its own timer.
			nextFire = timer + fireDelay; // calculate our next shot time
			Fire();
		}
	}

	void Fire () {
        // Needs a YadroPoint child or the position read throws.
        Transform yadroPoint = transform.Find("YadroPoint");

        // The local up direction.
        Vector3 direction = transform.rotation * Vector3.up;
        direction.Normalize();
        Vector3 position = yadroPoint.position;

        // The projectile spawns 1 unit off in z from the muzzle point.
        GameObject go = Instantiate (thePrefab, position + new Vector3(0,0,1), transform.rotation); // Instantiate our bullet

		go.GetComponent<Rigidbody>().AddForce (direction * this.power);		
        // Collisions with the cannon stay off until CannonTrigger turns them back on.
        Physics.IgnoreCollision(transform.GetComponent<Collider>(), go.transform.GetComponent<Collider>());
              
        tk2dAnimatedSprite ta = GetComponent<tk2dAnimatedSprite>();
        if (ta != null)
        {
            ta.Play("Fire");
        }

        AudioSource aus = SoundManager.PlayAudio("CannonShoot", 0.75f);
        if (aus != null)
        {
            // Pitch varies up to 25 percent either way.
            aus.pitch = 1.0f + (UnityEngine.Random.value - 0.5f) * 0.5f;
        }
	}

}//Cannon
