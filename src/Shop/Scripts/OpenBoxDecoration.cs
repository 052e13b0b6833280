/*
 * Flashes the sprites of a box one after another. Show turns on as many trailing sprites as the
 * tier's integer value and sets the base color; Update then, every timeStep seconds, resets every
 * sprite to that color and tints the next one with flashColor, then leaves one step unflashed
 * before starting again.
 */
using UnityEngine;

public class OpenBoxDecoration : MonoBehaviour
{
    public float timeStep;
    public Color flashColor = Color.white;
    /// <summary>
    /// Uses unscaled time when set, so the flashing keeps going while timeScale is 0.
    /// </summary>
    public bool isUnscaleTime;

    private tk2dSprite[] sprites;
    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Lazy so Show works even if it runs before Awake; inactive children are included.
    /// </summary>
    private void Init()
    {
        if (sprites == null)
        {
            sprites = GetComponentsInChildren<tk2dSprite>(true);
        }
    }

    private float stepDuration;
    private int stepIndex;
    private Color originalColor;

    public void Show(Tier tier, Color color)
    {
        Init();
        for (int i = 0; i < sprites.Length; i++)
        {
            // Example: five sprites with a tier value of 2 enable renderers at indices 3 and 4
            // only.
            sprites[i].GetComponent<Renderer>().enabled = i >= sprites.Length - (int) tier;
        }
        originalColor = color;

        stepDuration = timeStep;
        stepIndex = 0;
        Reset();
    }

    private void Update()
    {
        stepDuration -= isUnscaleTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (stepDuration <= 0f)
        {
            stepDuration = timeStep;
            Reset();

            // stepIndex -1 marks the step with no flash; with three sprites the order is 0, 1, 2,
            // none, 0.
            if (stepIndex >= 0)
            {
                sprites[stepIndex].color = flashColor;
            }

            stepIndex++;
            if (stepIndex >= sprites.Length)
            {
                stepIndex = -1;
            }
        }
    }

    private void Reset()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = originalColor;
        }
    }
}
