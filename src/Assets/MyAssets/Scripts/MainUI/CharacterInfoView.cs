/*
 * Shows the player's level number and fills the XP bar from the level-up progress. Both are read
 * once in Start.
 */
using UnityEngine;

public class CharacterInfoView : MonoBehaviour {
    [SerializeField] tk2dTextMesh labelLevel;
    [SerializeField] tk2dClippedSprite xpBarForground;

	void Start () {
        UpdateDisplay();
	}

    void UpdateDisplay()
    {
        labelLevel.text = LanguageManager.GetText("level") + ": " + PlayerData.PlayerDataHandler.Instance.Data.PlayerProgress.CurrentLevel;
        // The level-up progress is used directly as the clip width, so the bar expects a value
        // from 0 to 1.
        xpBarForground.ClipRect = new Rect(0, 0, PlayerData.PlayerDataHandler.Instance.Data.PlayerProgress.GetLevelUpProgress(), 1f);
    }
}
