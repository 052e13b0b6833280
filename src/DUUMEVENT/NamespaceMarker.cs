namespace DUUMEVENT
{
    /// <summary>The game's files import this namespace; nothing of it is left in them.</summary>
    internal static class NamespaceMarker
    {
    }
}
