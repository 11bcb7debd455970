/*
 * Damps every Ball-tagged body inside the trigger by multiplying its velocity by factor each
 * physics step, about 0.2% per step at 0.998.
 */
using UnityEngine;

public class HoleRoundStopper : MonoBehaviour {
	
	public bool myEnabled = true;
	public float factor = 0.998f;


	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.CompareTag("Ball") && myEnabled)
		{
			other.GetComponent<Rigidbody>().velocity *= factor;
		}
	}
}
