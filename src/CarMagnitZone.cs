/*
 * Pulls balls toward this trigger's position. OnTriggerEnter and OnTriggerExit keep a list of
 * objects whose names start with "Ball(", and FixedUpdate pushes each listed body toward the
 * centre with a fixed force. Anything farther than magnetedRadius is unparented. CarMagnit removes
 * balls it attaches, and RemoveFromList() releases the whole list at once.
 */
using UnityEngine;
using System.Collections.Generic;


public class CarMagnitZone : MonoBehaviour
{
    public List<GameObject> list=new List<GameObject>();
    public float magnetedRadius = 128;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // The Contains check keeps each ball in the list at most once.
        if (other.gameObject.name.StartsWith("Ball(") && list.Contains(other.gameObject) == false)
        {
            list.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Renamed "BallOnCar" objects fail this test, which is why CarMagnit removes them
        // explicitly.
        if (other.gameObject.name.StartsWith("Ball("))
        {
            list.Remove(other.gameObject);
        }
    }

    public void RemoveFromList(GameObject a_object)
    {
        list.Remove(a_object);
    }

    public void RemoveFromList() {
        foreach(GameObject element in list)
        {
            // Renaming back to "Ball(Clone)" lets the "Ball(" tests match these balls again.
            element.transform.parent=null;
            if(element.name == "BallOnCar")
            {
                element.name = "Ball(Clone)";
            }

        }
        list.Clear();

    }
    void FixedUpdate()
    {
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 forceDir = transform.position - list[i].transform.position;
            // The force always has magnitude 3000 whatever the distance; WakeUp keeps a resting
            // body responding to it.
            list[i].GetComponent<Rigidbody>().AddForce(forceDir.normalized * 3000);
            list[i].GetComponent<Rigidbody>().WakeUp();

            if((transform.position- list[i].transform.position).magnitude > magnetedRadius)
            {
                list[i].transform.parent =null;
            }
        }
    }
}
