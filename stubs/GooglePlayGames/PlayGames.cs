// Stands in for Google Play Games: src/ only opens its namespaces; the player is never signed in.
namespace GooglePlayGames
{
    internal static class NamespaceMarker { }
}

namespace GooglePlayGames.BasicApi
{
    internal static class NamespaceMarker { }
}
