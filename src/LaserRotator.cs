using UnityEngine;

/// <summary>
/// Sets the rotation about z to an angle that grows by speed degrees per second, overwriting any
/// other rotation.
/// </summary>
public class LaserRotator : MonoBehaviour {

	public float speed = 1.0f;
	private float currentAngle = 0.0f;

	void Start () 
	{
	}
	
	void Update () 
	{
		currentAngle += Time.deltaTime * speed;
		transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
	}
}
