// Stand-in for Soomla Profile: the game only imports its namespace.
namespace Soomla.Profile
{
    internal static class NamespaceMarker
    {
    }
}
