/*
 * Shows one day's reward box, turns on only the state object whose index equals the
 * EventRewardState value, and labels it with the localized day format.
 */
using UnityEngine;

public class SubcriptionRewardView : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objectStates;

    [SerializeField]
    private BoxElementView boxView;

    [SerializeField]
    private tk2dTextMesh lbDay;

    public void Show(BoxElement rewardBox, EventRewardState state, int day)
    {
        gameObject.SetActive(true);
        boxView.Show(rewardBox);

        for (int i = 0; i < objectStates.Length; i++)
        {
            // objectStates must be ordered like the EventRewardState values; a value past the
            // array turns every object off.
            objectStates[i].SetActive(i == (int)state);
        }

        lbDay.text = string.Format(LanguageManager.GetText("signboard_day"), day);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
