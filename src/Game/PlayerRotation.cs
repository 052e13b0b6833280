using System;

/// <summary>How far the player's camera may turn, in degrees (angles over 180 count as negative).</summary>
[Serializable]
public class PlayerRotation
{
    public float minRotationX;
    public float maxRotationX;
    public float minRotationY;
    public float maxRotationY;
}
