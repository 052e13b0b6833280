// Stand-in for 2D Toolkit's scrollable area: the length of the content; nothing is moved or clipped.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] private float contentLength;

    /// <summary>The scroll position, 0 (start) to 1 (end).</summary>
    public float Value
    {
        set { }
    }

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }
}
