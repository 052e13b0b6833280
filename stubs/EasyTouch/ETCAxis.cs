// Stand-in for EasyTouch Controls' axis (ETCAxis): the speed the game reads and writes (its aim sensitivity) and
// the axis' current value.
using System;

[Serializable]
public class ETCAxis
{
    public float speed = 1f;
    public float axisValue;
}
