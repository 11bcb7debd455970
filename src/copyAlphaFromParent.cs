/*
 * Each frame copies the parent's tk2dSprite alpha onto this object's tk2dTextMesh and TextMeshPro,
 * keeping their RGB. It does nothing without a parent or a parent sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class copyAlphaFromParent : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
		if (transform.parent == null)
			return;

		tk2dSprite parentSprite = transform.parent.gameObject.GetComponent<tk2dSprite>();
		tk2dTextMesh mesh = gameObject.GetComponent<tk2dTextMesh>();

		if(parentSprite != null && mesh != null )
        {
            Color temp = mesh.color;
            temp.a = parentSprite.color.a;
            mesh.color = temp;
            // The tk2dTextMesh color change is applied through Commit.
            mesh.Commit();
        }

		TMPro.TextMeshPro text = gameObject.GetComponent<TMPro.TextMeshPro>();
		if (parentSprite != null && text != null)
		{
			Color temp = text.color;
			temp.a = parentSprite.color.a;
			text.color = temp;
		}
	}
}
