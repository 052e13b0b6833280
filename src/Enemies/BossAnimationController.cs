namespace Enemies
{
    /// <summary>A boss's animations: an enemy's, and the strong hit it takes when its tentacles are beaten.</summary>
    public class BossAnimationController : EnemyAnimationController
    {
        private const string USE_STRONG_HIT = "UseStrongHit";

        public void UseStrongHitAnim(bool value)
        {
            anim.SetBool(USE_STRONG_HIT, value);
        }
    }
}
