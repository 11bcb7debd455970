using UnityEngine;

/// <summary>
/// A short-lived fragment that starts fading and shrinking after 2 seconds, is destroyed after 4
/// seconds, and has its speed capped at 100 while it still has a Rigidbody.
/// </summary>
public class IcePiace : MonoBehaviour {


	private float time;

	void Start () 
	{
		tk2dSprite tkSprite = GetComponent<tk2dSprite>();
		if (tkSprite != null)
		{
			tk2dBaseSprite.SpriteAction action = tkSprite.SetAlpha(0.0f, -2.0f);
			action.startTime = 2.0f;
			action = tkSprite.SetScale(0.5f, -1.0f);
			action.startTime = 2.0f;
		}

		// Random.value in the range 0 to 1 shifts the depth so overlapping pieces do not share one
		// z.
		transform.position += new Vector3(0.0f, 0.0f, Random.value);
	}
	
	void Update () 
	{
		time += Time.deltaTime;
		if (time > 4.0f)
		{
			Destroy(gameObject);
		}

		if (GetComponent<Rigidbody>() != null)
		{
			if (GetComponent<Rigidbody>().velocity.magnitude > 100.0f)
			{
				GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 100.0f;
			}

			// After half a second, a piece slower than 10 loses its Rigidbody and Collider, so it
			// stops moving and colliding, and later frames skip this block.
			if (time > 0.5f)
			{
				if (GetComponent<Rigidbody>().velocity.magnitude < 10.0f)
				{
					Destroy(GetComponent<Rigidbody>());
					Destroy(GetComponent<Collider>());
				}
			}
		}
	}

}
