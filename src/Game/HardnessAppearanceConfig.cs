using UnityEngine;

/// <summary>How a difficulty (LevelState's unlocked state: 1 normal, 2 hard, 3 insane, 4 all done) is named and coloured.</summary>
public static class HardnessAppearanceConfig
{
    public static string GetHardnessString(int hardness)
    {
        switch (hardness)
        {
            case 1:
                return "Normal";
            case 2:
                return "Hard";
            default:
                return "Insane";
        }
    }

    public static Color GetHardnessColor(int hardness)
    {
        switch (hardness)
        {
            case 1:
                return Color.green;
            case 2:
                return new Color(1f, 0.6f, 0f, 1f);
            default:
                return Color.red;
        }
    }
}
