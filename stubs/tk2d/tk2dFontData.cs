// Stand-in for 2D Toolkit's font data: a component on font prefabs; no glyphs are drawn here.
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}
