using UnityEngine;

public class BarierAniGear:MonoBehaviour {
    
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // Turns at twice the parent's angle, e.g. 30 gives 60; needs a parent.
        float angle = transform.parent.rotation.eulerAngles.z;
        transform.rotation = Quaternion.Euler(0, 0, 2*angle);
    }
}
