// Stand-in for the ControlFreak2 input plug-in: the game only imports its namespace.
namespace ControlFreak2
{
    internal static class NamespaceMarker
    {
    }
}
