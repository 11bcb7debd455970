// Stand-in for the DentedPixel tweening package's namespace, which the scripts only import.
namespace DentedPixel
{
    internal static class NamespaceMarker { }
}
