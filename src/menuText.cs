using UnityEngine;
 
public class menuText : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
 
    }
     
    // Update is called once per frame
    void Update ()
    {
 
    }
     
    /// <summary>
    /// Commit makes the tk2dTextMesh rebuild so the new text shows.
    /// </summary>
    void SetText (string _text)
    {
        tk2dTextMesh textMesh = GetComponent<tk2dTextMesh> ();
        if (textMesh != null)
        {
            textMesh.text = _text;
            textMesh.Commit ();
        }
    }
}
