/*
 * Slows balls inside a sand trigger and tells each Ball when it enters and leaves. Velocity is
 * damped on entry, on every physics step while inside, and on exit.
 */
using UnityEngine;

public class Sand : MonoBehaviour {
	
	/// <summary>
	/// Factor by which the ball's velocity is multiplied at each damping step.
	/// </summary>
	public float power = 0.9998f;
	
	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		CorrectDirection(other, power);

		if(other.gameObject.CompareTag("Ball"))
		{
			Ball aBall = other.gameObject.GetComponent<Ball>();
			if(aBall!=null)
			{
				aBall.SetOnSand(true);
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		CorrectDirection(other ,power);
	}

	void OnTriggerExit(Collider other)
	{
		CorrectDirection(other, power);

		if (other.gameObject.CompareTag ("Ball")) {
			Ball aBall = other.gameObject.GetComponent<Ball> ();
			if (aBall != null) {
				aBall.SetOnSand (false);
			}
		}
	}

	void CorrectDirection(Collider other, float power)
	{
		if(other.gameObject.CompareTag("Ball"))
		{
			// Damping is applied ceil(Ball.PhysicsMod()) times. For example, PhysicsMod 2.3 gives
			// 3 multiplications, so velocity is scaled by 0.9998^3 ≈ 0.9994.
			int cnt = (int)Mathf.Ceil(Ball.PhysicsMod());
			for(int i=0; i<cnt;i++)
				other.GetComponent<Rigidbody>().velocity*=power;
		}
	}
}
