/*
 * Draws an aiming line of dots along this object's local up axis to the first Default-layer
 * surface its ray hits, with a marker at the hit point. Dots are clones of the scene's pathPoint,
 * made on demand, cached in goCash and parented here. The layout is rebuilt only when the hit
 * point changes. MyEnabled fades the line and gates updates, and SetColor recolours it.
 */
using UnityEngine;
 
public class PathRaycast : MonoBehaviour
{
    GameObject targetPoint;
    tk2dSprite targetPointSprite;
    GameObject pathPoint;
    public bool myEnabled = true;

    int layerMask = 1;

    Vector3 oldHitPoint = Vector3.zero;
    /// <summary>
    /// Holds one name per cache slot, 50 in all, matching goCash's length; GetPoint names each
    /// clone from this list.
    /// </summary>
    string[] lookup = new string[]{"pathPoint0", "pathPoint1", "pathPoint2", "pathPoint3", "pathPoint4", "pathPoint5", "pathPoint6", "pathPoint7", "pathPoint8", "pathPoint9", "pathPoint10", "pathPoint11", "pathPoint12", "pathPoint13", "pathPoint14", "pathPoint15", "pathPoint16", "pathPoint17", "pathPoint18", "pathPoint19", "pathPoint20", "pathPoint21", "pathPoint22", "pathPoint23", "pathPoint24", "pathPoint25", "pathPoint26", "pathPoint27", "pathPoint28", "pathPoint29", "pathPoint30", "pathPoint31", "pathPoint32", "pathPoint33", "pathPoint34", "pathPoint35", "pathPoint36", "pathPoint37", "pathPoint38", "pathPoint39", "pathPoint40", "pathPoint41", "pathPoint42", "pathPoint43", "pathPoint44", "pathPoint45", "pathPoint46", "pathPoint47", "pathPoint", "targetPoint"};
    GameObject[] goCash = new GameObject[50];
    public Color darkColor = new Color (0.8f, 0.5f, 0.02f);
 
    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < goCash.Length; i++)
        {
            goCash [i] = null;
        }

        targetPoint = GameObject.Find ("targetPoint");
        targetPointSprite = targetPoint.GetComponent<tk2dSprite> ();

        Color transparentColor = darkColor;
        transparentColor.a = 0;

        if (targetPointSprite != null)
        {
            targetPointSprite.color = transparentColor;
        }

        // Replaces the initial mask of 1, so raycasts consider only the layer named Default.
        layerMask = 1 << LayerMask.NameToLayer("Default");

        pathPoint = GameObject.Find ("pathPoint");
        tk2dSprite pathPointSprite = pathPoint.GetComponent<tk2dSprite> ();
        if (pathPointSprite != null)
        {
            pathPointSprite.color = transparentColor;
        }
        
        // myEnabled starts true, so this call goes through: it fades every child sprite and the
        // marker out and leaves updates off. If myEnabled is set false beforehand, the call
        // returns at once.
        MyEnabled (false);
    }

    /// <summary>
    /// Returns the cached dot for a slot, or on first use clones pathPoint with its rotation and
    /// darkColor; number must lie within the 50 slots.
    /// </summary>
    GameObject GetPoint (int number)
    {
        GameObject outPoint = goCash [number];
        if (outPoint == null)
        {
            outPoint = Instantiate (pathPoint);
            outPoint.name = lookup [number];
            outPoint.transform.rotation = pathPoint.transform.rotation;

            tk2dSprite outSprite = outPoint.GetComponentInChildren<tk2dSprite> ();
            if (outSprite != null)
            {
                outSprite.color = darkColor;
            }

            goCash [number] = outPoint;
        }
        return outPoint;
    }

    public void SetColor (Color color)
    {
        // Keeps the marker's current alpha, so recolouring does not undo a fade.
        color.a = targetPointSprite.color.a;

        tk2dSprite[] sprs = GetComponentsInChildren<tk2dSprite> ();
        foreach (tk2dSprite spr in sprs)
        {
            spr.color = color;
        }

        targetPointSprite.color = color;
    }
     
    // Update is called once per frame
    void Update ()
    {
        if (myEnabled)
        {
            Ray ray = new Ray ();

            ray.origin = transform.position;
            ray.direction = transform.rotation * (new Vector3 (0, 10, 0));

            RaycastHit hit;
            if (Physics.Raycast (ray, out hit, 10000f, layerMask))
            {
                // An unchanged hit point means the dots are already laid out.
                if (hit.point == oldHitPoint) return;
                oldHitPoint = hit.point;

                Vector3 start = transform.position;
                Vector3 end = hit.point;
                float dist = (end - start).magnitude;
                     
                // Dots every 50 units, at most one per goCash slot. With dist 120 they go at 50, 100
                // and 150, so count is 3.
                float pointDist = 50;
                int count = 0;
                for (float i = 0; i < dist && count < goCash.Length; )
                {
                    GameObject newPoint = GetPoint (count);
                    newPoint.transform.parent = transform;
                    i += pointDist;
                    // Dots sit along the local up axis at -7 on local z, the first one a full step
                    // from the origin.
                    newPoint.transform.position = start + transform.rotation * (new Vector3 (0, i, -7));
                    count ++;
                }
                // Cached dots from index count-1 up to childCount-3 are moved to (0, 0, 100).
                for (int i = count-1; i < transform.childCount-2; i++)
                {
                    GameObject outPoint = goCash [i];
                    if (outPoint != null)
                    {
                        outPoint.transform.position = new Vector3 (0, 0, 100);
                    }
                }
                if (targetPoint != null)
                {
                    // The marker is drawn at z -10. If it was not found, a new lookup is tried,
                    // and the marker is placed when the hit point next changes.
                    end.z = -10;
                    targetPoint.transform.position = end;
                }
                else
                {
                    targetPoint = GameObject.Find ("targetPoint");
                }
            }
        }
    }
 
    public void MyEnabled(bool a_value)
    {
        // A call with the current state does nothing, so fades are not restarted.
        if (myEnabled == a_value) return;

        tk2dSprite[] renders = GetComponentsInChildren<tk2dSprite> ();
        for (int i = 0; i < renders.Length; i++)
        {
            if (a_value)
            {
                renders [i].SetAlpha (1, 2f);
            }
            else
            {
                renders [i].SetAlpha (0, -2f);
            }
        }

        if (a_value)
        {
            targetPointSprite.SetAlpha (1, 2f);
        }
        else
        {
            targetPointSprite.SetAlpha (0, -2f);
        }

        myEnabled = a_value;
    }
}
