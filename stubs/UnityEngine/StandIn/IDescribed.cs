// Part of the stand-in engine: what a component shows of itself when the host prints the screen
// (a text, a sprite name, a bar's fill).
namespace UnityEngine.StandIn
{
    public interface IDescribed
    {
        string Describe();
    }
}
