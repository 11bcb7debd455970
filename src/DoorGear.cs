using UnityEngine;


public class DoorGear : MonoBehaviour
{
    public float angle;
    public float speed=10;
    public bool myEnabled = true;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()

    {
        if(myEnabled)
        {
            // The angle grows without bound in degrees. AngleAxis accepts any value.
            angle += Time.deltaTime * speed;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
	}
}
