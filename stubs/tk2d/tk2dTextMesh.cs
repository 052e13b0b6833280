// Stand-in for 2D Toolkit's text mesh: the text and colour are kept so that the host can print them.
using UnityEngine;
using UnityEngine.StandIn;

public class tk2dTextMesh : MonoBehaviour, IDescribed
{
    [SerializeField] private string textValue = string.Empty;
    [SerializeField] private Color colorValue = Color.white;

    public string text
    {
        get { return textValue; }
        set { textValue = value ?? string.Empty; }
    }

    public Color color
    {
        get { return colorValue; }
        set { colorValue = value; }
    }

    public tk2dFontData font
    {
        set { }
    }

    public void Commit() { }
    public string Describe() { return "\"" + textValue.Replace("\n", "\\n") + "\""; }
}
