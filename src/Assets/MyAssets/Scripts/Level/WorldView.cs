/*
 * Draws one world in the chapter strip. SetWorld fills the difficulty and progress texts, chooses
 * between the locked and unlocked containers, and records the starting text colours. RefreshState
 * and UpdateDisplay then blend sprites and texts between their primary colours and
 * unselectedColor. UpdateDisplay also shrinks the world, so SetWorld must run first because both
 * read the recorded text colours.
 */
using UnityEngine;

public class WorldView : MonoBehaviour {
    public Color unselectedColor;

    [SerializeField] tk2dTextMesh difficultyTitle;
    [SerializeField] tk2dTextMesh progress;

    [SerializeField] GameObject unlockedContainer;
    [SerializeField] GameObject lockedContainer;
    [SerializeField] tk2dBaseSprite[] sprites;
    [SerializeField] tk2dTextMesh[] texts;
    Color primarySpriteColor = Color.white;
    Color[] primaryTextColor;

    public void SetWorld(WorldViewParameters param)
    {
        if(param != null)
        {
            if (param.isUnlocked)
            {
                difficultyTitle.text = HardnessAppearanceConfig.GetHardnessString(param.difficulty);
                difficultyTitle.color = HardnessAppearanceConfig.GetHardnessColor(param.difficulty);
                // Both numbers are padded to two digits. For example, level 5 of 12 gives (05/12).
                progress.text = string.Format("({0:D2}/{1:D2})", param.level, PlayerData.Progress.NUM_LEVELS_IN_CHAP);
            }

            unlockedContainer.SetActive(param.isUnlocked);
            lockedContainer.SetActive(!param.isUnlocked);

            // A locked world turns grey for both its primary and unselected colours, so blending
            // leaves its sprites grey.
            if(!param.isUnlocked)
            {
                primarySpriteColor = Color.gray;
                unselectedColor = Color.gray;
            }
        }

        InitTextColors();
    }

    public void RefreshState(bool isCurrentWorld)
    {
        SetSpriteColor(isCurrentWorld ? primarySpriteColor : unselectedColor);
        // The current world gets factor 0, meaning the primary text colours. Every other world
        // gets factor 1, meaning fully unselected.
        SetTextColor(isCurrentWorld ? 0f : 1f);
    }

    public void UpdateDisplay(float factor)
    {
        // The scale goes from 1 at factor 0 down to 0.5 at factor 1. For example, factor 0.4 gives
        // 0.8.
        transform.localScale = Vector3.one * (1f - factor) + Vector3.one * 0.5f * factor;
        SetSpriteColor(Color.Lerp(primarySpriteColor, unselectedColor, factor));
        SetTextColor(factor);
    }

    void InitTextColors()
    {
        // The colours are captured from the text meshes as they are when SetWorld runs. These
        // become the primary colours for all later blends.
        primaryTextColor = new Color[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            primaryTextColor[i] = texts[i].color;
        }
    }

    void SetSpriteColor(Color color)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = color;
        }
    }
    void SetTextColor(float factor)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = Color.Lerp(primaryTextColor[i], unselectedColor, factor);
        }
    }
}

public class WorldViewParameters
{
    public int level;
    public string title;
    public int difficulty;
    public bool isUnlocked;
    public bool isCurrentWorld;
}
