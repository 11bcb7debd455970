/*
 * Rotates the object about Z by minus its straight-line distance from the start position, in
 * degrees. For example, 90 units away gives -90 degrees.
 */
using UnityEngine;

public class Shurup : MonoBehaviour {

    Vector3 startPoint;
	void Start () {
        startPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 aPoint = transform.position;
        float aDist = (startPoint - aPoint).magnitude;
        transform.rotation = Quaternion.AngleAxis(-aDist, Vector3.forward);
	}
}
