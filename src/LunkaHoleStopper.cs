using UnityEngine;

/// <summary>
/// Slows Ball-tagged bodies by factor each physics step. The first time one drops below speed 20,
/// it disables the parent's LunkaScript, starts its LoadScene coroutine and switches itself off.
/// </summary>
public class LunkaHoleStopper : MonoBehaviour {


	public bool myEnabled = true;
	public float factor = 0.999f;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("Ball") && myEnabled)
		{
			other.GetComponent<Rigidbody>().velocity *= factor;
			if (other.GetComponent<Rigidbody>().velocity.magnitude < 20.0f)
			{
				LunkaScript lunkaScript = transform.parent.gameObject.GetComponent<LunkaScript>();
				lunkaScript.MyEnable(false);
				StartCoroutine(lunkaScript.LoadScene());
                myEnabled = false;
			}
		}
	}
}
