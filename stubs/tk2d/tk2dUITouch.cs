// Stand-in for 2D Toolkit's UI touch: the finger's screen position that a tk2dUIItem keeps while it is pressed.
using UnityEngine;

public struct tk2dUITouch
{
    public tk2dUITouch(Vector2 position)
        : this()
    {
        this.position = position;
    }

    public Vector2 position { get; private set; }
}
