// Stand-in for the Google Sheets For Unity plug-in: the game only imports its namespace.
namespace GoogleSheetsForUnity
{
    internal static class NamespaceMarker
    {
    }
}
