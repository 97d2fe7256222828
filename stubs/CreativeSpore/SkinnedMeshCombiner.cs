// Stands in for CreativeSpore's Skinned Mesh Combiner: src/ only opens its namespace, and nothing is combined.
namespace CreativeSpore.SkinnedMeshCombiner
{
    internal static class NamespaceMarker { }
}
