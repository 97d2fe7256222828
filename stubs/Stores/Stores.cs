// Stands in for the Stores namespace of an outside package: src/ only opens it.
namespace Stores
{
    internal static class NamespaceMarker { }
}
