// Stand-in for 2D Toolkit's scrollable area: the scroll position (0..1) and the length of the content; nothing
// is moved or clipped.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] private float percent;
    [SerializeField] private float contentLength;

    /// <summary>The scroll position, 0 (start) to 1 (end).</summary>
    public float Value
    {
        get { return percent; }
        set { percent = Mathf.Clamp01(value); }
    }

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }
}
