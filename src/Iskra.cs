using UnityEngine;

/// <summary>
/// Plays the Create clip and destroys the object when the sprite reports a completed clip. Without
/// that sprite, the object stays.
/// </summary>
public class Iskra : MonoBehaviour {

	void Start () 
	{
		tk2dAnimatedSprite tkSprite = GetComponent<tk2dAnimatedSprite>();
		if (tkSprite != null)
		{
			tkSprite.Play("Create");
			tkSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(HitCompleteDelegate);
		}
	}
	
	void Update () 
	{
	}

	void HitCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		Destroy(gameObject);
	}
}
