// Stand-in for the namespaces UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.GameCenter: the game
// only imports them; one placeholder type in the inner namespace makes both exist.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
