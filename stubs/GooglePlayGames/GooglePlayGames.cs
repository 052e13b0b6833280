// Stand-in for the Google Play Games plug-in: the game only imports its namespaces (the placeholder type in the
// inner one makes both exist).
namespace GooglePlayGames.BasicApi
{
    internal static class NamespaceMarker
    {
    }
}
