/*
 * Copies the parent's tk2dSprite colour, alpha included, to this object's tk2dTextMesh and
 * TextMeshPro every frame, so the text fades with its parent. With no parent or parent sprite,
 * nothing happens.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class stringAlphaTweak : MonoBehaviour
{
    void Start()
    {
        RecalcColor();
    }

    void Update()
    {
        RecalcColor();
    }

    void RecalcColor()
    {
        Transform parent = this.transform.parent;
        if (parent == null)
        {
            return;
        }

        tk2dSprite spr = parent.GetComponent<tk2dSprite>();
        if (spr == null)
        {
            return;
        }

        tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
        if (textMesh != null && spr != null)
        {
            textMesh.color = spr.color;
            textMesh.Commit();
        }

        TextMeshPro txt = this.GetComponent<TextMeshPro>();
        if (txt != null)
        {
            txt.color = spr.color;
        }
    }
}
