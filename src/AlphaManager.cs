/*
 * Fades scene sprites and keeps text alpha tied to parent sprites. On Start, unless
 * isVisibleOnStart is set, every tk2dSprite except those named "BG" and this object's own sprite
 * is made fully transparent and passed to SetAlpha(1.0f, 2). Start then gives every tk2dTextMesh
 * and TextMeshPro in the scene a copyAlphaFromParent component, whatever isVisibleOnStart is.
 * FadeOut calls SetAlpha(0.0f, -2) on the same set of sprites. FadeOff zeroes alpha at once on
 * sprites, text meshes and TMP texts.
 */
using UnityEngine;

public class AlphaManager : MonoBehaviour
{
    public bool isVisibleOnStart;  

    void Start()
    {
        if (!isVisibleOnStart)
        {
            tk2dSprite[] sprites = (tk2dSprite[]) FindObjectsOfType(typeof(tk2dSprite));
            foreach (tk2dSprite spr in sprites)
            {
                // Sprites named "BG" are skipped in all three methods, so the background keeps its
                // alpha.
                if (spr.name == "BG")
                    continue;

                if (spr.gameObject != this.gameObject)
                {
                    // Color is a struct, so it is copied, changed and assigned back; alpha is
                    // zeroed before SetAlpha so the sprite starts from transparent.
                    Color temp = spr.color;
                    temp.a = 0.0f;
                    spr.color = temp;

                   spr.SetAlpha(1.0f ,2);
                }
            }
        }


        tk2dTextMesh[] textMeshes = (tk2dTextMesh[])FindObjectsOfType(typeof(tk2dTextMesh));
        foreach (tk2dTextMesh textMesh in textMeshes)
        {
			copyAlphaFromParent parentComp = textMesh.gameObject.GetComponent< copyAlphaFromParent >();

			// An existing component is kept, so running this again does not add a second one.
			if(parentComp != null )
				continue;

			textMesh.gameObject.AddComponent< copyAlphaFromParent >();
        }

		TMPro.TextMeshPro[] tmpTexts = (TMPro.TextMeshPro[])FindObjectsOfType(typeof(TMPro.TextMeshPro));
		foreach (TMPro.TextMeshPro tmpText in tmpTexts)
		{
			copyAlphaFromParent parentComp = tmpText.gameObject.GetComponent<copyAlphaFromParent>();

			if (parentComp != null)
				continue;

			tmpText.gameObject.AddComponent<copyAlphaFromParent>();
		}
	}

    void FadeOut()
    {
        tk2dSprite[] sprites = (tk2dSprite[])FindObjectsOfType(typeof(tk2dSprite));
        foreach (tk2dSprite spr in sprites)
        {
            if (spr.name == "BG")
                continue;

            if (spr.gameObject != this.gameObject)
            {
                spr.SetAlpha(0.0f, -2);
            }
        }
    }

    void FadeOff()
    {
        tk2dSprite[] sprites = (tk2dSprite[])FindObjectsOfType(typeof(tk2dSprite));
        foreach (tk2dSprite spr in sprites)
        {
            if (spr.name == "BG")
                continue;

            // Only FadeOff skips sprites with no Collection.
            if (spr.Collection == null)
                continue;

            if (spr.gameObject != this.gameObject)
            {
                Color temp = spr.color;
                temp.a = 0.0f;
                spr.color = temp;
            }
        }

		tk2dTextMesh[] textMeshes = (tk2dTextMesh[])FindObjectsOfType(typeof(tk2dTextMesh));
		foreach (tk2dTextMesh textMesh in textMeshes)
		{
			Color temp = textMesh.color;
			temp.a = 0.0f;
			textMesh.color = temp;
			// The tk2dTextMesh color change is applied through Commit.
			textMesh.Commit();
		}

		TMPro.TextMeshPro[] tmpTexts = (TMPro.TextMeshPro[])FindObjectsOfType(typeof(TMPro.TextMeshPro));
		foreach (TMPro.TextMeshPro tmpText in tmpTexts)
		{
			Color temp = tmpText.color;
			temp.a = 0.0f;
			tmpText.color = temp;
		}
	}
}
