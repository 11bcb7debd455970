using UnityEngine;

/// <summary>
/// Requests a scale of 10 at once and, from 1 second on, a fade to alpha 0, then destroys itself
/// after 7 seconds.
/// </summary>
public class IceWater : MonoBehaviour {

	private float time;

	void Start () 
	{
		tk2dSprite tkSprite = GetComponent<tk2dSprite>();
		if (tkSprite != null)
		{
			tk2dBaseSprite.SpriteAction action = tkSprite.SetAlpha(0.0f, -0.5f);
			action.startTime = 1.0f;
			action = tkSprite.SetScale(10.0f, 5.0f);
		}
	}
	
	void Update () 
	{
		time += Time.deltaTime;
		if (time > 7.0f)
		{
			Destroy(gameObject);
		}
	}

}
