// Stand-in for 2D Toolkit's sliced sprite: the sprite's name and its dimensions (in pixels), printed by the host.
using System.Globalization;
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 dimensionsValue = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return dimensionsValue; }
        set { dimensionsValue = value; }
    }

    public override string Describe()
    {
        return DescribeWith(dimensionsValue.x.ToString("0.##", CultureInfo.InvariantCulture) + "x"
            + dimensionsValue.y.ToString("0.##", CultureInfo.InvariantCulture));
    }
}
