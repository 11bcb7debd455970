/*
 * Moves controlledObject along the segment from startPoint to endPoint by advancing a 0-to-1
 * parameter each frame. In Loop mode the parameter wraps around. In PingPong mode it reverses at
 * each end and can pause at the start. If masterObject has its own ObjectMoveLine, that
 * component's direction drives this one.
 */
using UnityEngine;
 
public class ObjectMoveLine : MonoBehaviour
{
    public enum MoveState
    {
        None,
        Once,
        Loop,
        PingPong
    }
     
    public GameObject startPoint;
    public GameObject endPoint;
    public GameObject controlledObject;
    public GameObject masterObject;
 
    ObjectMoveLine oml;
 
    /// <summary>
    /// Lerp parameter between the two points, so speed is in parameter units per second, not world
    /// units.
    /// </summary>
    float currentPosition;
 
    public float speed = 100f;
    public float direction = 1f;
    public float delay;
 
    bool delayFlag;
 
    float delayTimer;
 
    public MoveState moveState;
     
    void Start ()
    {
        if (masterObject != null)
        {
            oml = masterObject.GetComponent<ObjectMoveLine> ();
        }
    }
 
    void Update ()
    {
        // While the pause is armed, movement is skipped until the accumulated time exceeds delay.
        if (delayFlag)
        {
            delayTimer += Time.deltaTime;
            if (delayTimer > delay)
            {
                delayTimer = 0;
                delayFlag = false;
            }
            else
            {
                return;
            }
        }
 
        // Calculate position
        if (oml != null)
        {
            currentPosition += oml.direction * speed * Time.deltaTime;
        }
        else
        {
            currentPosition += direction * speed * Time.deltaTime;
        }
         
        if (moveState == MoveState.Loop)
        {
            if (currentPosition > 1)
            {
                currentPosition--;
            }
             
            if (currentPosition < 0)
            {
                currentPosition++;
            }
        }
         
        if (moveState == MoveState.PingPong)
        {
            if (currentPosition > 1f)
            {
                currentPosition = 1f;
                direction = -1f;
            }
             
            if (currentPosition < 0)
            {
                currentPosition = 0f;
                direction = 1f;

                // The pause is armed only at the start end, when the parameter drops below zero.
                if (delay > 0)
                {
                    delayFlag = true;
                }
            }
        }
         
        Vector3 startPos = startPoint.transform.position;
        Vector3 endPos = endPoint.transform.position;
 
        // Vector3.Lerp clamps the parameter, so in None or Once mode the object rests at an
        // endpoint once the parameter passes it.
        Vector3 pos = Vector3.Lerp (startPos, endPos, currentPosition);
        controlledObject.transform.position = pos;
    }
}
