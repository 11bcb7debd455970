// Stand-in for the TextMeshPro text component (TMPro.TextMeshPro): text and colour.
using UnityEngine;

namespace TMPro
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
