// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): text and colour, shown after Commit.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;

    /// <summary>Text and colour as of the last Commit (what the mesh would show).</summary>
    [System.NonSerialized] public string committedText;
    [System.NonSerialized] public Color committedColor;

    public void Commit()
    {
        committedText = text;
        committedColor = color;
    }
}
