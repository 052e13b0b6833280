using System;
using System.Collections;
using GlobalData;
using PlayerData;
using UnityEngine;

/// <summary>
/// The mastery point bar: the points toward the next loot box ("points/threshold" and the fill). While enabled it
/// follows the event bus (OnMasteryPointChange), as in the menu. The end popup sets where it starts (Init) and
/// plays the fill up to the player's points (DisplayMPProgress), through a full bar when a box was earned; then OnFinish.
/// </summary>
public class MasteryPointDisplayBar : MonoBehaviour, IMessageHandler
{
    public Action OnFinish;

    [SerializeField]
    private tk2dTextMesh label;

    [SerializeField]
    private tk2dClippedSprite bar;

    [SerializeField]
    private float duration = 1f;

    private int startMasteryPoint;
    private bool exchangeBoxSuccess;

    private static Progress Progress
    {
        get { return PlayerDataHandler.Instance.Data.PlayerProgress; }
    }

    private void OnEnable()
    {
        DuumEventManager.Instance.AddSubcriber(DuumMessageType.OnMasteryPointChange, this);
        this.Display(Progress.MasteryPoint, Progress.CurrentBox);
    }

    private void OnDisable()
    {
        DuumEventManager.Instance.RemoveSubcriber(DuumMessageType.OnMasteryPointChange, this);
    }

    public void Handler(DuumMessage message)
    {
        this.Display(Progress.MasteryPoint, Progress.CurrentBox);
    }

    public void Init(int startMasteryPoint, bool exchangeBoxSuccess)
    {
        this.startMasteryPoint = startMasteryPoint;
        this.exchangeBoxSuccess = exchangeBoxSuccess;
        this.Display(startMasteryPoint, Progress.CurrentBox - (exchangeBoxSuccess ? 1 : 0));
    }

    public void DisplayMPProgress()
    {
        this.StartCoroutine(this.PlayProgress());
    }

    private IEnumerator PlayProgress()
    {
        int from = this.startMasteryPoint;
        if (this.exchangeBoxSuccess)
        {
            yield return this.Fill(from, LootBoxDataHandler.Instance.Config.GetLpThreshold(Progress.CurrentBox - 1), Progress.CurrentBox - 1);
            from = 0;
        }
        yield return this.Fill(from, Progress.MasteryPoint, Progress.CurrentBox);
        if (this.OnFinish != null)
        {
            this.OnFinish();
        }
    }

    private IEnumerator Fill(int from, int to, int box)
    {
        for (float t = 0f; t < this.duration; t += Time.unscaledDeltaTime)
        {
            this.Display(from + (int)((to - from) * t / this.duration), box);
            yield return null;
        }
        this.Display(to, box);
    }

    /// <summary>The points toward a box (by the number of boxes earned before it) out of its threshold.</summary>
    private void Display(int points, int box)
    {
        int threshold = LootBoxDataHandler.Instance.Config.GetLpThreshold(box);
        this.label.text = points + "/" + threshold;
        this.bar.ClipRect = new Rect(0f, 0f, Mathf.Clamp01((float)points / threshold), 1f);
    }
}
