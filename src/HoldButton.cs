using UnityEngine;

public class HoldButton : MonoBehaviour {

	public GameObject thePrefab;
	public bool myEnable = false;
	int ballsOn = 0;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Any entering collider switches the sprite and sound on, but only a ball enables the target's
	/// LunkaScript or Fan.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		// Balls on the button are counted. Re-entry is ignored while the button is on, so the sound
		// plays once per press.
		if (other.gameObject.name.StartsWith("Ball"))
			ballsOn++;
		if (myEnable)
			return;

		tk2dSprite tkSprite = GetComponent<tk2dSprite>();
		tkSprite.spriteId = tkSprite.GetSpriteIdByName("HoldButtonOn");
		myEnable = true;
		GetComponent<AudioSource>().Play();

		if (other.gameObject.name.StartsWith("Ball"))
		{
			LunkaScript lunkaScript = thePrefab.GetComponent<LunkaScript>();
		
			if (lunkaScript != null)
				lunkaScript.MyEnable(true);

			Fan fan = thePrefab.GetComponent<Fan>();
			if (fan != null)
				fan.MyEnable(true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		// Any collider that leaves switches the button off, except a ball while other balls stay.
		if (other.gameObject.name.StartsWith("Ball") && --ballsOn > 0)
			return;
		tk2dSprite tkSprite = GetComponent<tk2dSprite>();
		tkSprite.spriteId = tkSprite.GetSpriteIdByName("HoldButtonOff");
		myEnable = false;

		if (other.gameObject.name.StartsWith("Ball"))
		{
			LunkaScript lunkaScript = thePrefab.GetComponent<LunkaScript>();

			if (lunkaScript != null)
				lunkaScript.MyEnable(false);
			
			Fan fan = thePrefab.GetComponent<Fan>();
			if (fan != null)
				fan.MyEnable(false);
		}
	}

}
