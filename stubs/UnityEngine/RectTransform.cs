// Stand-in for UnityEngine.RectTransform: the Transform of a UI object (adding one to a GameObject replaces its
// Transform, as in Unity), with a size and a pivot; anchors are not modelled, so the rect is the size around
// the pivot and the anchored position is the local position.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        public Vector2 pivot
        {
            get { return pivotValue; }
            set { pivotValue = value; }
        }

        public Rect rect
        {
            get
            {
                return new Rect(-pivotValue.x * sizeDeltaValue.x, -pivotValue.y * sizeDeltaValue.y, sizeDeltaValue.x, sizeDeltaValue.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal void CopyLayoutFrom(RectTransform source)
        {
            sizeDeltaValue = source.sizeDeltaValue;
            pivotValue = source.pivotValue;
        }
    }
}
