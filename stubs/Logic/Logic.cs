// Stands in for the Logic namespace of an outside package: src/ only opens it.
namespace Logic
{
    internal static class NamespaceMarker { }
}
