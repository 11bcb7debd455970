using UnityEngine;

public class LaserController : MonoBehaviour {


	public float startAngle;
	public float endAngle;
	public float speed = 1.0f;
	private int dir = 1;
	private float factor = 0.0f;
	public float delay = 0.0f;
	private float intTimer = 0.0f;
	private bool delayFlag = false;

	void Start () 
	{
	}
	
	void Update () 
	{
		if (delayFlag)
		{
			intTimer += Time.deltaTime;
			if (intTimer > delay)
			{
				intTimer = 0.0f;
				delayFlag = false;
			}
			else
			{
				return;
			}
		}

		// factor sweeps 0 to π/2 and back, and sin eases the angle between the ends, pausing delay
		// seconds at each end. At π/4 the angle is about 71% of the way.
		factor += Time.deltaTime * (float)dir * speed;
		if (factor > Mathf.PI * 0.5f)
		{
			dir = -1;
			factor = Mathf.PI * 0.5f;
			if (delay > 0.0f)
			{
				delayFlag = true;
			}
		}
		if (factor < 0.0f)
		{
			dir = 1;
			factor = 0.0f;
			if (delay > 0.0f)
			{
				delayFlag = true;
			}
		}

		float factorNew = Mathf.Sin(factor);
		float angle = Mathf.Lerp(startAngle, endAngle, factorNew);
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
