/*
 * Shows whether the current treasure level can be played. Show registers Hide with QuanLyScene and
 * either fills in the mode name, first mastery reward and READY, or stores the next unlock time
 * and starts a countdown. Update redraws the countdown every frame and calls Show again once the
 * unlock time has passed.
 */
using System;
using UnityEngine;

public class TreasureMapPopup : MonoBehaviour
{
	public tk2dTextMesh modeDescription;
	public tk2dTextMesh xpText;
	public tk2dTextMesh countdown;

	public GameObject playableContainer;
	public GameObject unplayableContainer;

	private DateTime nextUnlockTime;
	private bool isUnlocking;

	private void Awake()
	{
		isUnlocking = false;
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		QuanLyScene.Instance.addInfoAction(this.gameObject, "Hide");
		var playerData = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data;
		var treasureLevelData = playerData.PlayerProgress.Treasure;

		if (treasureLevelData.CanPlayCurrentTreasureLevel)
		{
			var level = treasureLevelData.CurrentTreasureLevel;
			modeDescription.text = "MODE: " + level.Name;
			xpText.text = level.MasteryPointRewards[0].ToString();
			countdown.text = "READY";
		}
		else
		{
			nextUnlockTime = treasureLevelData.GetNextUnlockTimeFrom(DateTime.Now);
			isUnlocking = true;
			UpdateCountdown();
		}

		playableContainer.SetActive(treasureLevelData.CanPlayCurrentTreasureLevel);
		unplayableContainer.SetActive(!treasureLevelData.CanPlayCurrentTreasureLevel);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
		QuanLyScene.Instance.removeInfoAction(this.gameObject);
	}

	private void UpdateCountdown()
	{
		if (!isUnlocking)
		{
			return;
		}

		if (DateTime.Now.CompareTo(nextUnlockTime) < 0)
		{
			TimeSpan countdownTime = nextUnlockTime.Subtract(DateTime.Now);
			// Hours is only the hour component, so whole days are dropped: 26 hours left shows
			// 2:00:00.
			countdown.text = string.Format("{0}:{1:D2}:{2:D2}", countdownTime.Hours, countdownTime.Minutes, countdownTime.Seconds);
		}
		else
		{
			// Cleared before Show, which re-reads the data; if the level is still locked, Show
			// sets a new unlock time and counting resumes.
			isUnlocking = false;
			Show();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateCountdown();
	}
}
