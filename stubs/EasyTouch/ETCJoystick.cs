// Stand-in for EasyTouch Controls' joystick (ETCJoystick): its value is where the thumb is, within the unit circle.
using UnityEngine;

public class ETCJoystick : ETCBase
{
    protected override Vector2 Dragged(Vector2 value, Vector2 delta)
    {
        Vector2 thumb = value + delta;
        return thumb.magnitude > 1f ? thumb.normalized : thumb;
    }

    protected override bool ValueIsPerFrame
    {
        get { return false; }
    }
}
