// Stand-in for 2D Toolkit's text mesh: the text, colour and font are kept so that the host can print them.
using UnityEngine;
using UnityEngine.StandIn;

public class tk2dTextMesh : MonoBehaviour, IDescribed
{
    [SerializeField] private string textValue = string.Empty;
    [SerializeField] private Color colorValue = Color.white;
    [SerializeField] private tk2dFontData fontValue;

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
        get { return fontValue; }
        set { fontValue = value; }
    }

    public void Commit() { }
    public string Describe() { return "\"" + textValue.Replace("\n", "\\n") + "\""; }
    public void ForceBuild() { }
}
