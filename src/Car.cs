/*
 * When an object named BallInLunka hits the car, renames it back to Ball. On the next Update it
 * destroys the LunkaRotateObject(Clone) object found by name.
 */
using UnityEngine;

public class Car : MonoBehaviour {
    bool destroy;

	void Start () {

    }
	
	void Update () {

        if (destroy)
        {
            GameObject go = GameObject.Find("LunkaRotateObject(Clone)");
            if (go != null)
            {
                Destroy(go);
            }
            destroy = false;
        }

    }
	
	void OnCollisionEnter(Collision other) {
        if (other.gameObject.name.StartsWith("BallInLunka")) { 
            other.gameObject.name = "Ball";
            destroy = true;
        }
    }
}
