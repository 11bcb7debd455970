/*
 * Spins at 100 degrees per second and scales its mass by Ball.PhysicsMod on Awake. When it leaves
 * any collision, it destroys itself, spawns an explosion and also destroys a Ball it touched.
 */
using UnityEngine;

public class Yadro : MonoBehaviour
{
	private float angle = 0;
	public GameObject explosion;
	
	private void Awake()
	{
		GetComponent<Rigidbody>().mass *= Ball.PhysicsMod();
	}
	
	void Update()
	{
		angle += Time.deltaTime * 100;
		this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
	
	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			other.gameObject.SendMessage("IsGameOverAfterCannonShoot");
			GameObject.Destroy(other.gameObject);
			
		}
		GameObject.Destroy(this.gameObject);
		
		// Destroy takes effect at the end of the frame, so these lines still run; the explosion
		// goes at the first contact point when there is one.
		if (other.contacts.Length > 0)
		{
			GameObject.Instantiate(explosion, other.contacts[0].point, this.transform.rotation);
		}
		else
		{
			GameObject.Instantiate(explosion, this.transform.position, this.transform.rotation);
		}
	}
	
}
