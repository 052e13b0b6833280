// Stand-in for the namespaces UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.GameCenter: the game
// only imports them, so each holds one placeholder type.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
