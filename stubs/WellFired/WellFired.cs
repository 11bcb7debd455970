// Stand-in for the WellFired package's namespace, which the scripts only import.
namespace WellFired
{
    internal static class NamespaceMarker { }
}
