/*
 * Awake ties each claim button to its row index. Each time the panel is enabled, it looks up the
 * scene's DailyMissionController again and redraws. The rows, descriptions, rewards, buttons and
 * marks arrays are parallel by index, and Refresh writes to all of them up to the row count.
 */
using UnityEngine;

/// <summary>
/// The list of today's daily missions: a row per mission with its description, its mastery point reward, its
/// claim button while it is completed and not claimed, and its claimed mark. Close brings the mission button back.
/// </summary>
public class ListDailyMissionPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject[] rows;

    [SerializeField]
    private tk2dTextMesh[] descriptions;

    [SerializeField]
    private tk2dTextMesh[] rewards;

    [SerializeField]
    private tk2dUIItem[] claimButtons;

    [SerializeField]
    private GameObject[] claimedMarks;

    [SerializeField]
    private GameObject dailyMissionBtn;

    private DailyMissionController controller;

    private void Awake()
    {
        for (int i = 0; i < this.claimButtons.Length; i++)
        {
            // Each lambda needs its own copy: a for loop shares i, so every button would otherwise
            // see the final value of i.
            int index = i;
            this.claimButtons[i].OnClick += () => this.Claim(index);
        }
    }

    private void OnEnable()
    {
        // Found again on every enable, so the panel always uses whatever controller the scene
        // holds now.
        this.controller = FindObjectOfType<DailyMissionController>();
        this.Refresh();
    }

    private void Refresh()
    {
        for (int i = 0; i < this.rows.Length; i++)
        {
            // Rows past the number of missions are hidden. With 3 missions and 5 rows, rows 3 and
            // 4 are turned off.
            this.rows[i].SetActive(i < this.controller.dailyMissions.Count);
            if (i < this.controller.dailyMissions.Count)
            {
                DailyMission mission = this.controller.dailyMissions[i];
                this.descriptions[i].text = mission.Description();
                this.rewards[i].text = "+" + mission.masteryPointReward;
                this.claimButtons[i].gameObject.SetActive(mission.IsCompleted() && !mission.isClaimed);
                this.claimedMarks[i].SetActive(mission.isClaimed);
            }
        }
    }

    private void Claim(int index)
    {
        DailyMission mission = this.controller.dailyMissions[index];
        // Checked again because a tap can arrive after the state changed, which prevents claiming
        // twice.
        if (mission.IsCompleted() && !mission.isClaimed)
        {
            this.controller.ClaimMission(mission);
            this.Refresh();
        }
    }

    private void Close()
    {
        this.gameObject.SetActive(false);
        this.dailyMissionBtn.SetActive(true);
        // Hides the panel, shows the mission button again, and removes the panel from
        // QuanLyScene's info actions.
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }
}
