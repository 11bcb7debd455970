/*
 * Spins the object about its z axis every frame while its scale pulses around 1 with a sine of a
 * steadily growing phase.
 */
using UnityEngine;

public class Glow : MonoBehaviour {

	public float angle;
	public float rotateSpeed = -3.0f;
	public float scaleSpeed = 5.0f;
	public float scaleSize = 0.15f;

	void Start () 
	{
		transform.Rotate(Vector3.forward, angle * Mathf.Rad2Deg);
	}
	
	void Update () 
	{
		angle += Time.deltaTime * scaleSpeed;
		transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed * Mathf.Rad2Deg);
		// With scaleSize 0.15 the uniform scale swings between 0.85 and 1.15.
		float scale = 1.0f + Mathf.Sin(angle) * scaleSize;
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
