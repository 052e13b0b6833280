// Stand-in for 2D Toolkit's clipped sprite: the sprite's name and its clip rectangle (0..1 of the sprite), so that
// the host prints how full a bar is (the clip width).
using System.Globalization;
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] private Rect clipRectValue = new Rect(0f, 0f, 1f, 1f);

    public Rect ClipRect
    {
        set { clipRectValue = value; }
    }

    public override string Describe()
    {
        return DescribeWith("clip " + clipRectValue.width.ToString("0.##", CultureInfo.InvariantCulture));
    }
}
