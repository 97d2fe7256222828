// Stands in for the PlayFab SDK (online accounts): src/ only opens its namespaces; the player is never signed in.
namespace PlayFab
{
    internal static class NamespaceMarker { }
}

namespace PlayFab.ClientModels
{
    internal static class NamespaceMarker { }
}
