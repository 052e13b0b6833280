/*
 * A tappable level button. It forwards taps to the LevelView in the scene and lets that view set
 * its indicator and its sprite and text colour.
 */
using UnityEngine;

public class LevelElement : MonoBehaviour {
	public int levelIndex;

	[SerializeField] GameObject indicator;
    [SerializeField] tk2dSprite sprite;
    [SerializeField] tk2dTextMesh tkText;

	public void OnClickLevel()
	{
        // The view is found by a scene search on each tap, not held as a reference.
        FindObjectOfType<LevelView>().OnClickLevel(this);
	}

	public void SetIndicator(bool state)
	{
		indicator.SetActive (state);
	}
	public void ChangeButtonColor(Color color)
	{
        sprite.color = color;
        tkText.color = color;
	}
}
