/*
 * Shows a stage selector as enabled or disabled, based on the totals in a menuTotalCounter on an
 * object named Collected. The stage is enabled only when both needAlmaz and needKubok are met. The
 * disabled case also fills in the requirement texts and turns off this object's own collider.
 * UpdateTransform applies the shown or hidden state to a whole child hierarchy.
 */
using UnityEngine;


public class stageEnabler : MonoBehaviour
{
    public int needAlmaz = 0;
    public int needKubok = 0;
    public int needKeys = 0;
    public GameObject total = null;

    void Start()
    {
        TryToEnable(); 
    }
    
    public void TryToEnable()
    {
        GameObject collected = GameObject.Find("Collected");
        // If Collected or its counter is missing, nothing changes and the children keep their
        // scene state.
        if (collected != null)
        {
            menuTotalCounter counter = collected.GetComponent<menuTotalCounter>();
            if (counter != null)
            {
                // The limits are inclusive, so needAlmaz 5 with almazCount 5 passes.
                if ((needAlmaz <= counter.almazCount) && (needKubok <= counter.kubokCount))
                {
                    UpdateTransform(transform.Find("StageDisabled"), false);
                    UpdateTransform(transform.Find("StageEnabled"), true);
                }
                else
                {
                    UpdateTransform(transform.Find("StageDisabled"), true);
                    UpdateTransform(transform.Find("StageEnabled"), false);

                    Transform textNeedAlmaz = transform.Find("StageDisabled/textAlmazNeed");
                    if (textNeedAlmaz != null)
                    {
                        TMPro.TextMeshPro textAlmazNeed = textNeedAlmaz.GetComponent<TMPro.TextMeshPro>();
                        if (textAlmazNeed != null)
                        {
                            // needAlmaz 12 shows "x12".
                            textAlmazNeed.text = "x" + needAlmaz;
                        }
                    }

                    Transform textNeedKubok = transform.Find("StageDisabled/textKubokNeed");
                    if (textNeedKubok != null)
                    {
                        TMPro.TextMeshPro textKubokNeed = textNeedKubok.GetComponent<TMPro.TextMeshPro>();
                        if (textKubokNeed != null)
                        {
                            textKubokNeed.text = "x" + needKubok;
                        }
                    }

                    if (GetComponent<Collider>() != null)
                    {
                        GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the Renderer, Collider and TextMeshPro enabled flags on tr and, through the foreach
    /// over its child transforms, on every descendant. A null tr is ignored, so a missing
    /// StageEnabled or StageDisabled child is skipped.
    /// </summary>
    void UpdateTransform(Transform tr, bool a_value)
    {
        if (tr == null)
        {
            return;
        }

        if (tr.GetComponent<Renderer>() != null)
        {
            tr.gameObject.GetComponent<Renderer>().enabled = a_value;
        }

        if (tr.GetComponent<Collider>() != null)
        {
            tr.gameObject.GetComponent<Collider>().enabled = a_value;
        }

        if (tr.GetComponent<TMPro.TextMeshPro>() != null)
        {
            tr.gameObject.GetComponent<TMPro.TextMeshPro>().enabled = a_value;
        }

        foreach (Transform ch in tr)
        {
            UpdateTransform(ch, a_value);
        }
    }
}
