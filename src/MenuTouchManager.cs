/*
 * Turns touches into menu messages by casting each touch through the tk2d screen camera and
 * messaging every object hit. Objects whose names start with "button" get OnButtonPressed on a
 * short tap. Objects whose names start with "slider" get OnSlide while a finger moves and, on
 * Android or iPhone players, OnEnded when it lifts. The start position recorded for each finger is
 * what separates taps from swipes.
 */
using System;
using UnityEngine;
 
public class MenuTouchManager : MonoBehaviour
{
    /// <summary>
    /// Start position of each touch, indexed by fingerId; only ids 0 to 19 are recorded.
    /// </summary>
    Vector2[] points = new Vector2[20];
 
    void Start ()
    {
    }
 
    void Update ()
    {
        Touch[] myTouches = Input.touches;
        foreach (Touch t in myTouches)
        {
            if (t.phase == TouchPhase.Began && t.fingerId < 20) points [t.fingerId] = t.position;

            if (tk2dCamera.Instance)
            {
                Camera myCamera = tk2dCamera.Instance.ScreenCamera;
                if (myCamera != null) 
                {
                    Ray ray = myCamera.ScreenPointToRay (t.position);

                    // The ray is forced to start at z 100 and to point toward negative z, so what
                    // it hits depends on the touch's x and y.
                    Vector3 temp = ray.origin;
                    temp.z = 100;
                    ray.origin = temp;
                    temp = ray.direction;
                    temp.z = -1f;
                    ray.direction = temp;

                    RaycastHit[] hits = Physics.RaycastAll (ray, 1000f);
                    // Once a button fires for this touch, slider handling is skipped for the hits
                    // that come after it in the array.
                    bool buttonFlag = false;
                    foreach (RaycastHit hit in hits)
                    {
                        if (hit.collider.gameObject.name.StartsWith ("button"))
                        {
                            if (t.phase == TouchPhase.Ended)
                            {
                                // A tap counts only if the finger ends less than 30 pixels from
                                // where it began.
                                if ((t.position - points [t.fingerId]).magnitude < 30f)
                                {
                                    hit.collider.gameObject.SendMessage ("OnButtonPressed");
                                    buttonFlag = true;
                                }

                            }
                        }

                        if (hit.collider.gameObject.name.StartsWith ("slider") && !buttonFlag)
                        {
                            if (t.phase == TouchPhase.Moved)
                            {
                                hit.collider.gameObject.SendMessage ("OnSlide", t.deltaPosition);
                            }

                            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                                {
                                    Vector2 moveVector = t.position - points [t.fingerId];
                                    // A swipe over 50 pixels passes only a horizontal step clamped
                                    // to ±5, so a move of (120, 40) becomes (5, 0); shorter moves
                                    // send zero.
                                    if (moveVector.magnitude > 50f)
                                    {
                                        if (moveVector.x > 5f) moveVector.x = 5f;
                                        if (moveVector.x < -5f) moveVector.x = -5f;
                                        moveVector.y = 0;
                                        hit.collider.gameObject.SendMessage ("OnEnded", moveVector);
                                    }
                                    else
                                    {
                                        hit.collider.gameObject.SendMessage ("OnEnded", Vector2.zero);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
