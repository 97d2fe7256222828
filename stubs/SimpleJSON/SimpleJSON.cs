// Stands in for SimpleJSON (JSON parser): src/ only opens its namespace.
namespace SimpleJSON
{
    internal static class NamespaceMarker { }
}
