/*
 * Every sleepTimeout seconds, 0.5 by default, wakes each sleeping rigidbody on objects tagged
 * "Ball".
 */
using UnityEngine;

public class wakeUpper : MonoBehaviour {

	private float timer = 0;
	
	public float sleepTimeout = 0.5f;
	
		// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer > sleepTimeout)
		{
			wakeUp();
			// Resetting to 0 discards any overshoot past the timeout.
			timer = 0;
		}
	}
	
	void wakeUp()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		for (int i = 0; i < balls.Length; i++)
		{
			if (balls[i].GetComponent<Rigidbody>().IsSleeping())
			{
				balls[i].GetComponent<Rigidbody>().WakeUp();
			}
		}
	}
}
