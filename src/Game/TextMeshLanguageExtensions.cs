using System.Runtime.CompilerServices;

/// <summary>
/// The studio's addition to tk2d's text mesh: ChangeLanguage shows a text in the current language, with its font.
/// The text a mesh holds the first time is its language key.
/// </summary>
public static class TextMeshLanguageExtensions
{
    private static readonly ConditionalWeakTable<tk2dTextMesh, string> keys = new ConditionalWeakTable<tk2dTextMesh, string>();

    public static void ChangeLanguage(this tk2dTextMesh textMesh)
    {
        string key = keys.GetValue(textMesh, mesh => mesh.text);
        textMesh.text = LanguageManager.GetText(key);
        textMesh.font = LanguageControl.Instance.getFontData();
        textMesh.Commit();
    }
}
