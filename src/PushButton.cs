/*
 * Acts as a one-shot switch. The first trigger contact from an object whose name starts with
 * "Ball" swaps the sprite to its on frame, plays the attached sound, and enables the LunkaScript
 * on the linked object.
 */
using UnityEngine;

public class PushButton : MonoBehaviour {	
	public GameObject thePrefab;
	/// <summary>
	/// Becomes true after the first press, and every later trigger is ignored.
	/// </summary>
	public bool myEnable = false;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (myEnable)
			return;

		if (other.gameObject.name.StartsWith("Ball"))
		{
			tk2dSprite aSprite = GetComponent<tk2dSprite>();
			aSprite.spriteId = aSprite.GetSpriteIdByName("PushButtonOn");
			myEnable = true;

			GetComponent<AudioSource>().Play();

			// The linked object need not carry LunkaScript; without it, only the sprite and sound
			// change.
			LunkaScript lunkaScript = thePrefab.GetComponent<LunkaScript>();
			if (lunkaScript != null)
				lunkaScript.MyEnable(true);
		}
	}
}
