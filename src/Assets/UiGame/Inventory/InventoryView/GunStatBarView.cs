/*
 * Stat bar drawn from a row of child sprites, each sprite being one unit. Units for the base value
 * take the stat colour, and units for the amount added by upgrades take the upgrade colour right
 * after them. Init must run before SetValue, since it sets the maximum that converts values into
 * units.
 */
using UnityEngine;

public class GunStatBarView : MonoBehaviour
{
    public tk2dTextMesh lbName;
    public tk2dTextMesh lbUpgradeLv;
    public Transform unitContainer;

    public Color defaultColor = new Color(59f, 59f, 57f, 255f) / 255f;
    public Color upgradeColor = new Color(89f, 149f, 50f, 255f) / 255f;
    
    private tk2dSprite[] units;
    private int maxValue;

    private Color baseColor;
    
    private void Awake()
    {
        // Every tk2dSprite below this object, inactive ones included, becomes a unit, in hierarchy
        // order.
        units = GetComponentsInChildren<tk2dSprite>(true);
    }

    public void Init(int value, Color color)
    {
        maxValue = value;
        baseColor = color;
        lbName.color = baseColor;
        lbUpgradeLv.color = upgradeColor;
        lbUpgradeLv.text = string.Empty;
    }

    public void SetValue(float baseValue, float currentValue)
    {
        float increase = currentValue - baseValue;
        lbUpgradeLv.text = GetIncrementString(increase);

        int currentBaseUnit = DisplayBaseValue(baseValue);
        // The upgraded units start right after the last base unit, and only the difference between
        // current and base is counted.
        DisplayUpgradedValue(currentBaseUnit, currentValue - baseValue);
    }

    private int DisplayBaseValue(float value)
    {
        int amount = GetNumberOfUnitsByValue(value);
        for (int i = 0; i < units.Length; i++)
        {
            if (i < amount)
            {
                units[i].color = baseColor;
            }
            else
            {
                units[i].color = defaultColor;
            }
        }
        return amount;
    }

    private void DisplayUpgradedValue(int baseUnit, float value)
    {
        int upgradedAmount = GetNumberOfUnitsByValue(value) + baseUnit;
        
        // The loop begins at baseUnit so the base colour just applied stays in place.
        for (int i = baseUnit; i < units.Length; i++)
        {
            if (i < upgradedAmount)
            {
                units[i].color = upgradeColor;
            }
            else
            {
                units[i].color = defaultColor;
            }
        }
    }

    private string GetIncrementString(float increment)
    {
        if (increment <= 0)
        {
            return string.Empty;
        }
        
        // Whole increments print without decimals, so 2 shows "+2", while 1.26 shows "+1.3"; zero
        // or negative increments show nothing.
        if (increment % 1 == 0)
        {
            return "+" + increment;
        }

        return "+" + increment.ToString("n1");
    }

    private int GetNumberOfUnitsByValue(float value)
    {
        if (value <= 0)
        {
            return 0;
        }
        
        // Units scale linearly with the maximum; with 10 units and a max of 100, a value of 35
        // gives 3 units, and a value of 2 gives 0, which is raised to 1 so any positive value
        // stays visible.
        int result = (int) (units.Length * (value / maxValue));
        if (result < 1)
        {
            result = 1;
        }
        return result;
    }
}
