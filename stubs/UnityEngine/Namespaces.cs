// Stand-in for Unity's UnityEngine.UI namespace, which the scripts only import.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
