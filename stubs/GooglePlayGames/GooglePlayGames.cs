// Stand-in for the Google Play Games plug-in: the game only imports its namespaces.
namespace GooglePlayGames
{
    internal static class NamespaceMarker
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    internal static class NamespaceMarker
    {
    }
}
