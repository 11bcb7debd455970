using UnityEngine;

/// <summary>
/// Swings the rotation between startAngle and endAngle, easing with the sine of a phase that runs
/// from 0 to π/2 and back, and pauses delay seconds at each end when delay is positive.
/// </summary>
public class LaserController : MonoBehaviour {


	public float startAngle;
	public float endAngle;
	public float speed = 1.0f;
	private int dir = 1;
	private float factor = 0.0f;
	public float delay = 0.0f;
	private float delayTimer = 0.0f;
	private bool delayFlag = false;

	void Start () 
	{
	}
	
	void Update () 
	{
		if (delayFlag)
		{
			delayTimer += Time.deltaTime;
			if (delayTimer > delay)
			{
				delayTimer = 0.0f;
				delayFlag = false;
			}
			else
			{
				return;
			}
		}

		// The phase is clamped at both ends. At speed 1, one sweep takes about 1.57 seconds.
		factor += Time.deltaTime * dir * speed;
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

		// Because sine flattens near π/2, motion is fastest leaving startAngle and slows into
		// endAngle.
		float angle = Mathf.Lerp(startAngle, endAngle, Mathf.Sin(factor));
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
