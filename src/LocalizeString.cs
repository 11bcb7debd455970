using UnityEngine;

/// <summary>
/// Sets this object's TextMesh and TextMeshPro text to the phrase keyed by the object's own name. A
/// tk2dTextMesh is only logged as an error and is not changed.
/// </summary>
public class LocalizeString : MonoBehaviour {

	void Start () 
	{
        LocalizationManager.GetInstance();
		tk2dTextMesh tkText = GetComponent<tk2dTextMesh>();

		string theText = LocalizationManager.GetText(transform.name);
        if (tkText != null)
		{
			Debug.LogError("tk2dTextMesh " + tkText.name + " found");
		}

		TextMesh TMText = GetComponent<TextMesh>();

		if (TMText != null)
		{
			TMText.text = theText;
		}

		TMPro.TextMeshPro TMProText = GetComponent<TMPro.TextMeshPro>();
		
		if (TMProText != null)
		{
			TMProText.text = theText;
		}
	}
}
