// Stand-in for EasyTouch Controls' touch pad (ETCTouchPad): its value is the finger's movement of the frame.
using UnityEngine;

public class ETCTouchPad : ETCBase
{
    protected override Vector2 Dragged(Vector2 value, Vector2 delta)
    {
        return value + delta;
    }

    protected override bool ValueIsPerFrame
    {
        get { return true; }
    }
}
