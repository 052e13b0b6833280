// Stand-in for TextMesh Pro: the game only imports its namespace.
namespace TMPro
{
    internal static class NamespaceMarker
    {
    }
}
