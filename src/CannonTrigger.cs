using UnityEngine;

public class CannonTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider other)
    {
        // Turns collisions between the parent cannon and the projectile back on once it leaves
        // this trigger.
        if (other.gameObject.name.StartsWith("Yadro"))
        {
            Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), other, false);
        }
    }
}
