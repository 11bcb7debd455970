/*
 * Slides an object outward from (1024, 768) and fades it out when it receives BeginSlide. Start
 * records an end point lenght units away, in the direction from that center to the object: a start
 * of (1224, 768) gives an end of (1724, 768).
 */
using UnityEngine;

public class slideObject : MonoBehaviour
{
    private Vector3 startPoint;
    private Vector3 endPoint;
    public float lenght = 500.0f;

    void Start()
    {
        startPoint = transform.position;

        // An object exactly at the center gets a zero direction and does not move.
        Vector3 startDir = startPoint - new Vector3(1024, 768, startPoint.z);
        startDir = startDir.normalized;

        endPoint = startPoint + startDir * lenght;

    }

    void Update()
    {

    }

    void BeginSlide()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", endPoint, "easeType", "easeInCubic", "speed", 3.5f * lenght));

        tk2dSprite spr = gameObject.GetComponent<tk2dSprite>();

        if(spr != null)
            spr.SetAlpha(0.0f, -4.5f);
    }
}
