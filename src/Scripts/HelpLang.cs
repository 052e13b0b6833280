/*
 * On Start, puts fixed Chinese help text into txtMest and sets the fontTQ font on it.
 */
using UnityEngine;

public class HelpLang : MonoBehaviour
{
	public tk2dTextMesh txtMest;
	public tk2dFontData fontTQ, fontTA;

	void Start()
	{
		txtMest.text = "拖动以瞄准目标.\n按右键射击。";
		txtMest.font = fontTQ;
	}

	void Update()
	{
	}
}
