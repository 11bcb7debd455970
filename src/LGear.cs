using UnityEngine;

/// <summary>
/// Each late update sets the world rotation to the inverse of the parent's rotation, so the object
/// turns against its parent.
/// </summary>
public class LGear : MonoBehaviour {

	void Start () 
	{
	}

	void LateUpdate () 
	{
		Quaternion qt = transform.parent.rotation;
		float myAngle = 0.0f;
		Vector3 axis = Vector3.zero;
		qt.ToAngleAxis(out myAngle, out axis);
		transform.rotation = Quaternion.AngleAxis(-myAngle, axis);
	}
}
