// Stand-in for UnityEngine.RectTransform: the Transform of a UI object (adding one to a GameObject replaces its
// Transform, as in Unity), with a size and a pivot; anchors are not modelled, so the rect is the size around
// the pivot.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta
        {
            set { sizeDeltaValue = value; }
        }

        public Rect rect
        {
            get
            {
                return new Rect(-pivotValue.x * sizeDeltaValue.x, -pivotValue.y * sizeDeltaValue.y, sizeDeltaValue.x, sizeDeltaValue.y);
            }
        }

        internal void CopyLayoutFrom(RectTransform source)
        {
            sizeDeltaValue = source.sizeDeltaValue;
            pivotValue = source.pivotValue;
        }
    }
}
