// Stand-in for 2D Toolkit's sprite base class: the sprite's name and colour are kept so that the host can print
// them; there is no sprite collection and nothing is drawn.
using UnityEngine;
using UnityEngine.StandIn;

public abstract class tk2dBaseSprite : MonoBehaviour, IDescribed
{
    [SerializeField] private string spriteNameValue = string.Empty;
    [SerializeField] private Color colorValue = Color.white;

    public Color color
    {
        get { return colorValue; }
        set { colorValue = value; }
    }

    /// <summary>Shows the sprite of that name (there is no collection to look it up in, so any name is found).</summary>
    public bool SetSprite(string spriteName)
    {
        spriteNameValue = spriteName ?? string.Empty;
        // Always true here; 2D Toolkit returns false when its collection has no sprite of that
        // name.
        return true;
    }

    /// <summary>The sprite's bounds in local space; the stand-in has no art, so they are empty.</summary>
    public Bounds GetBounds()
    {
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    /// <summary>The sprite's name in brackets, with its colour when it is tinted.</summary>
    public virtual string Describe() { return DescribeWith(null); }

    /// <summary>The sprite's name, what a kind of sprite adds (its size, its clip) and its tint, in brackets.</summary>
    internal string DescribeWith(string extra)
    {
        string tint = colorValue.Equals(Color.white) ? null : "#" + ColorUtilityHex(colorValue);
        string text = string.Join(" ", new[] { spriteNameValue, extra, tint }).Trim();
        return "[" + System.Text.RegularExpressions.Regex.Replace(text, " +", " ") + "]";
    }

    private static string ColorUtilityHex(Color c)
    {
        return Hex(c.r) + Hex(c.g) + Hex(c.b) + (c.a >= 1f ? "" : Hex(c.a));
    }

    private static string Hex(float channel) { return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("X2"); }
}
