/*
 * Hole trap: a ball entering it is sunk into the hole and marked dead. Two seconds later the
 * parent's Close animation plays and the hole stops taking balls. An animation event then destroys
 * the sunk ball and moves the parent and its MagnitToCenter and ZTrigger children to the
 * HolePhysics layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZTrigger : MonoBehaviour
{
	private GameObject ballInHole;
    public AudioClip closeDoorSound;
	
	private bool closeDoor = false;

	//For Close Hole Case
	private bool myEnabled = true;
	
	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Runs on Close clip animation events. Only the first event while a ball is held acts, because
	/// ballInHole is cleared afterwards.
	/// </summary>
	private void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		if (ballInHole != null)
		{
			GameObject.Destroy(ballInHole);
			ballInHole = null;
			this.transform.parent.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
			
			Transform midleLine = this.transform.parent.Find("MagnitToCenter");
			midleLine.gameObject.layer = LayerMask.NameToLayer("HolePhysics");

			Transform zTrigger = this.transform.parent.Find("ZTrigger");
			zTrigger.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.StartsWith("Ball(Clone)")&&(myEnabled))
		{
            other.gameObject.SendMessage("StopSound");
            this.GetComponent<AudioSource>().Play();
			
			other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
			
			Vector3 otherPos = other.transform.position;
			// The expression evaluates to -0.75.
			otherPos.z = ((-0.25f-0.75f-0.25f)+0.5f);
			other.transform.position = otherPos;
			
			// The new name no longer starts with "Ball(Clone)", so this ball cannot trigger the
			// hole again.
			other.gameObject.name = "BallInHole";
			ballInHole = other.gameObject;
			
			StartCoroutine(CloseHole());
			
			tk2dSprite sprite = ballInHole.GetComponent<tk2dSprite>();
			if (sprite != null)
			{
				sprite.SetLightness(0.7f, -1.5f);
				sprite.SetScale(0.85f, -1f);
			}
			
			Ball bl = other.gameObject.GetComponent<Ball>();
			if (bl != null)
			{
				bl.dead = true;
				other.gameObject.SendMessage("IsGameOverAfterCannonShoot");
			}
		}
	}

	/// <summary>
	/// The closeDoor flag lets only the first call do anything. After the wait it also disables the
	/// sibling MagnitToCenter, if one exists.
	/// </summary>
	public IEnumerator CloseHole()
	{
		if (!closeDoor)
		{
			closeDoor = true;
			yield return new WaitForSeconds(2.0f);
			
			GameObject parent = this.transform.parent.gameObject;
			
			tk2dAnimatedSprite animSprite = parent.GetComponent<tk2dAnimatedSprite>();
			if (animSprite)
			{
				animSprite.Play("Close");
                SoundManager.PlayAudio(closeDoorSound);
				animSprite.animationEventDelegate = AnimationEventDelegate;
			}
			
			this.myEnabled = false;
			MagnitToCenter mtc = parent.GetComponentInChildren<MagnitToCenter>();
			if (mtc != null)
			{
				mtc.myEnabled = false;
			}
		}
	}
}
