/*
 * A horizontal page slider for stage selection. Drag offsets move the strip directly, and when a
 * drag ends the strip glides over several frames until the child nearest to (1024, 768) sits at x
 * = 1024. The drag direction decides which children are candidates, and the chosen child's name is
 * sent to pageController. SetPos moves to a named child at triple speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class sliderSelectStage : MonoBehaviour {
	/// <summary>
	/// Update moves the strip toward moveToTarget only while this flag is set.
	/// </summary>
	bool moveTo = false;
	Vector3 moveToTarget;

	public enum FillState
	{
		All,
		LeftOnly,
		RightOnly
	}

	public float speed = 25f;
	float internalSpeed = 25f;
    public GameObject pageController;

	/// <summary>
	/// Collects direct children, filtered by their side of x = 1024. LeftOnly drops children to the
	/// right and RightOnly drops those to the left; a child exactly at 1024 passes both filters.
	/// </summary>
	List<Transform> FillCoords(FillState a_state)
	{
		Vector3 screenCenter = new Vector3(1024, 768, 0);
		List<Transform> target = new List<Transform>();
		foreach(Transform child in transform)
		{
			if(a_state == FillState.LeftOnly)
			{
				if(child.position.x > screenCenter.x)
					continue;
			}
			if(a_state == FillState.RightOnly)
			{
				if(child.position.x < screenCenter.x)
					continue;
			}
			target.Add(child);
		}
		return target;
	}

	void Start () {	
        moveToTarget = transform.position;
		internalSpeed = speed;
	}
	
	void Update () {
		if(moveTo)
		{
			// Moves internalSpeed*80 units per second, so 25 gives 2000. MoveTowards never
			// overshoots, so the exact equality check ends the move.
			transform.position = Vector3.MoveTowards(transform.position, moveToTarget, internalSpeed*Time.deltaTime*80);			
			if(transform.position == moveToTarget)
				moveTo = false;
		}
	}

	void OnSlide(Vector2 offset)
	{		
		Vector3 position = transform.position;
		position.x+=offset.x;
		transform.position = position;
	}

	public void OnEnded(Vector2 offset)
	{
		OnSlide(offset);


		
		// A drag of more than 2 units to the right snaps to a child on the left half, and one past
		// -2 snaps to the right half. Smaller drags snap to the nearest child overall and play no
		// sound.
		if(offset.x > 2)
		{
			RecalcPos(FillState.LeftOnly);
			SoundManager.PlayAudio("menu_slide");
		}
		else if(offset.x < -2)
		{
			RecalcPos(FillState.RightOnly);
			SoundManager.PlayAudio("menu_slide");
		}
		else
		{
			RecalcPos(FillState.All);
		}
	}

    /// <summary>
    /// Drops z and forwards to the Vector2 overload.
    /// </summary>
    void OnEnded(Vector3 offset){
        OnEnded(new Vector2(offset.x, offset.y));
    }

	public void RecalcPos(FillState a_state)
	{
		List<Transform> target = FillCoords(a_state);
        // With no candidate, the strip resumes moving toward its previous target at triple speed
        // and pageController is not told.
        if (target.Count <= 0)
        {
            internalSpeed = speed*3.0f;
            moveTo = true;                    
            return;
        }

        string nearestName = string.Empty; 
        Vector3 screenCenter = new Vector3(1024, 768, 0);
		Vector3 targetPos = screenCenter;
		float dist = 1000000;
		foreach(Transform child in target)
		{
            float aDist = (child.position - screenCenter).magnitude;
			if(dist > aDist)
			{
				dist = aDist;
				targetPos = child.position;
                nearestName = child.name;
			}
		}		
		Vector3 position = transform.position;
		// Nearness uses full 2D distance, but only x moves: a chosen child at x = 1324 shifts the
		// strip 300 units left.
		position.x-= (targetPos-screenCenter).x;
		moveToTarget = position;
		moveTo = true;
		internalSpeed = speed;

        if (pageController != null)
            pageController.SendMessage("SetActive", nearestName);
    }

    /// <summary>
    /// Uses the same x alignment as RecalcPos, but for a child found by name, at triple speed, and
    /// without notifying pageController.
    /// </summary>
    void SetPos(string a_name){
        Transform aChild = this.transform.Find(a_name);
        Vector3 aChildWorldPosition = aChild.position;

        Vector3 screenCenter = new Vector3(1024, 768, 0);
        Vector3 position = transform.position;
        position.x-= (aChildWorldPosition-screenCenter).x;
        moveToTarget = position;
        moveTo = true;
        internalSpeed = speed*3.0f;
    }
}
