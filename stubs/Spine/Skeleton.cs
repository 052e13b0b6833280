// Stand-in for Spine's runtime skeleton (Spine.Skeleton): keeps the skin set on it; nothing is posed or drawn.
namespace Spine
{
    public class Skeleton
    {
        internal string skinName;

        public void SetSkin(string skinName)
        {
            this.skinName = skinName;
        }
    }
}
