/*
 * Turns the object about z in repeated eased steps of rotationAngle revolutions (0.25 is a quarter
 * turn), waiting delay seconds before each step. OnTweenComplete queues the next step, and the
 * attached sound is replayed with each one.
 */
using UnityEngine;
using System.Collections;


public class BarierAni:MonoBehaviour {
    float angle;
    public float speed = 100;
    public float delay = 1;
    public float rotationAngle = 0.25f;
    // Use this for initialization
    void Start () {
        angle = transform.rotation.eulerAngles.z;
        Hashtable tween = iTween.Hash ("z", rotationAngle, "easeType", "easeInOutCubic", "delay", delay, "speed", speed, "oncomplete", "OnTweenComplete");
        iTween.RotateBy (gameObject, tween);

        if (GetComponent<AudioSource> () != null) {
            GetComponent<AudioSource> ().PlayDelayed(delay);
        }
	}

    void OnTweenComplete() {
        float z = transform.rotation.eulerAngles.z;
        
        // When a full turn brings z within 1 degree of the starting angle, it snaps exactly to it,
        // so tween error does not build up over many turns.
        if (Mathf.Abs(z - angle) < 1.0f) {
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }

        Hashtable tween = iTween.Hash ("z", rotationAngle, "easeType", "easeInOutSine", "delay", delay, "speed", speed, "oncomplete", "OnTweenComplete");
        iTween.RotateBy (gameObject, tween);

        if (GetComponent<AudioSource> () != null) {
            GetComponent<AudioSource> ().PlayDelayed(delay);
        }
    }
}
