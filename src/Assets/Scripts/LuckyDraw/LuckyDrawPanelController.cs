/*
 * Runs the lucky-draw slot panel. OnEnable loads the JSON config, fills ten slots across two
 * five-slot reels, and starts a refresh every second. A spin costs a lucky ticket; without one it
 * costs a rewarded ad, limited to five a day through PlayerPrefs. Both paths start Spin, which
 * scrolls the reels, settles on one of the two slots nearest the indicator, and grants that slot's
 * reward. Every spin counts toward a 200-spin cycle that unlocks the gift button, and isSpinning
 * blocks new spins and closing while a spin runs.
 */
using ApplicationCore.Singletons;
using PlayerData;
using System;
using System.Collections;
using UnityEngine;

public class LuckyDrawPanelController : MonoBehaviour
{
    /// <summary>
    /// Claiming subtracts this amount rather than resetting, so spins past 200 carry over into the
    /// next cycle.
    /// </summary>
    const int SPIN_EXCHANGE_GIFT_THRESHOLD = 200;

    LuckyDrawData luckyDrawData;

    [SerializeField]
    Transform firstReel;
    [SerializeField]
    Transform secondReel;
    [SerializeField]
    Transform reelStopPos;
    [SerializeField]
    Transform indicator;

    [SerializeField]
    tk2dUIItem spinButton;
    [SerializeField]
    tk2dUIItem recieveButton;
    [SerializeField]
    tk2dTextMesh ticketCounter;
    [SerializeField]
    tk2dTextMesh timeCounter;
    [SerializeField]
    tk2dTextMesh spinCounter;

    [SerializeField]
    RewardListPanel rewardListPanel;
    [SerializeField]
    LuckyDrawElement giftElement;

    /// <summary>
    /// Indices 0–4 are firstReel's first five children and 5–9 are secondReel's; Spin treats the
    /// ten as a ring, so (i+1)%10 and (i+9)%10 are neighbours.
    /// </summary>
    LuckyDrawElement[] luckyDrawElements;

    LuckyDrawTimeHandler luckyDrawTimeHandler;

    bool isSpinning = false;
    /// <summary>
    /// reelSpeed is the distance moved per fixed step, and the accelerators are changes per second.
    /// With the defaults, speed climbs from 10 to about 20 in the first second, which is below the
    /// 30 cap.
    /// </summary>
    [SerializeField]
    int reelStartSpeed = 10;
    [SerializeField]
    int reelMaxSpeed = 30;
    [SerializeField]
    int reelStartAccelerator = 10;
    [SerializeField]
    int reelStopAccelerator = 10;

    private void OnEnable()
    {
        luckyDrawTimeHandler = FindObjectOfType<LuckyDrawTimeHandler>();
        // The config is reread from Resources on every enable, and RewardListPanel reads the same
        // file.
        luckyDrawData = JsonUtility.FromJson<LuckyDrawData>((Resources.Load("Data/LuckyDrawConfig") as TextAsset).ToString());

        luckyDrawElements = new LuckyDrawElement[10];
        for (int i = 0; i < 5; ++i)
        {
            luckyDrawElements[i] = firstReel.GetChild(i).GetComponent<LuckyDrawElement>();
            luckyDrawElements[i + 5] = secondReel.GetChild(i).GetComponent<LuckyDrawElement>();
        }

        // Each slot gets a random weighted reward, so the reels show a fresh set every time the
        // panel opens.
        SetUpReelReward(0);
        SetUpReelReward(1);
        UpdateSpinCycleView();
        giftElement.SetUp(luckyDrawData.gift);
        StartCoroutine(UpdateLuckyDrawView());

        // GameObject.Find only finds active objects, so this path must be active when the panel
        // enables.
        GameObject.Find("MenuScene/LuckyDrawPanel/BtnContainer/Reward/ButtonGraphic/text").GetComponent<tk2dTextMesh>().text = "奖励";
    }

    private void OnDisable()
    {
        // Stops the refresh loop along with any running Spin; a Spin stopped this way grants no
        // reward.
        StopAllCoroutines();
    }

    IEnumerator UpdateLuckyDrawView()
    {
        while (true)
        {
            ticketCounter.text = "幸运卷: " + PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket + "/5";
            timeCounter.text = "下一张：" + luckyDrawTimeHandler.GetTotalMinutesToUnlockTicket() + "分" + luckyDrawTimeHandler.GetTotalSecondsToUnlockTicket() + "秒";
            //text 转
            AdsCtr.FindGameObject(spinButton.gameObject, "text").GetComponent<tk2dTextMesh>().text = "转";
            // These are the same checks OnClickSpin uses. White means a click can start a spin: a
            // ticket is held, or an ad is available and either a new day has begun or fewer than
            // five ad spins have been used today.
            if ((PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket > 0
                || (AdsCtr.isAdAvai() && (IsNextDay() || PlayerPrefs.GetInt("ggad_ad_spin_count", 0) < 5)))
                && !isSpinning)
            {
                spinButton.GetComponentInChildren<tk2dSprite>().color = Color.white;
                spinButton.GetComponentInChildren<tk2dTextMesh>().color = Color.white;
            }
            else
            {
                spinButton.GetComponentInChildren<tk2dSprite>().color = Color.gray;
                spinButton.GetComponentInChildren<tk2dTextMesh>().color = Color.gray;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void OnClickClosePanel()
    {
        if (isSpinning)
            return;
        this.gameObject.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    /// <summary>
    /// The ticket path counts the spin and starts it at once. The ad path only sets AdReward as the
    /// ad callback, which counts and starts the spin later.
    /// </summary>
    public void OnClickSpin()
    {
        if (isSpinning)
            return;

        if (PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket > 0)
        {
            PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket--;
            PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle++;
            StartCoroutine(Spin());
        }
        else
        {
            if (!AdsCtr.isAdAvai())
            {
                return;
            }
            // On a new day, the stored time is updated and the ad counter is cleared before the
            // ad, so yesterday's count no longer limits spins.
            if (IsNextDay())
            {
                Debug.Log("SPIN AD IS NEXT DAY");
                // Stored as the string of TimeUtilites.GetCurrentTime; IsNextDay parses it back as
                // a long.
                PlayerPrefs.SetString("ggad_last_spin_day", TimeUtilites.GetCurrentTime().ToString());
                PlayerPrefs.SetInt("ggad_ad_spin_count", 0);

                AdsCtr.Instance.adRewardAction = AdReward;
                AdsCtr.loadAd(5);
            }
            else
            {
                // Once five ad spins have been used the same day, the click does nothing.
                if (PlayerPrefs.GetInt("ggad_ad_spin_count", 0) < 5)
                {
                    Debug.Log("SPIN AD TODAY");
                    AdsCtr.Instance.adRewardAction = AdReward;
                    AdsCtr.loadAd(5);
                }
            }
        }
    }

    public void OnClickRewardBtn()
    {
        rewardListPanel.gameObject.SetActive(true);
    }

    IEnumerator Spin()
    {
        float reelSpeed = reelStartSpeed;

        float accelerateTime = Time.time;

        WaitForFixedUpdate fixedUpdate = new WaitForFixedUpdate();

        isSpinning = true;

        // The first phase ends when speed falls to this random value between 1 and 2, so the reels
        // sit at varying places when settling starts.
        float fakeSpinLength = UnityEngine.Random.Range(1f, 2f);
        int luckyIndex;
        do
        {
            // The first second speeds up (capped at reelMaxSpeed), speed holds between 1 and 3
            // seconds, and after 3 seconds it slows, never dropping below zero.
            if (Time.time - accelerateTime < 1f)
            {
                if (reelSpeed < reelMaxSpeed)
                {
                    reelSpeed += Time.fixedDeltaTime * reelStartAccelerator;
                }
            }
            else if (Time.time - accelerateTime > 3f)
            {
                reelSpeed -= Time.fixedDeltaTime * reelStopAccelerator;
                if (reelSpeed < 0f)
                {
                    reelSpeed = 0f;
                }
            }

            // A reel whose x passes reelStopPos jumps 750 units right of the other reel and gets
            // five new rewards, so the two reels form an endless strip.
            if (firstReel.position.x < reelStopPos.position.x)
            {
                firstReel.position = secondReel.position + new Vector3(750f, 0f, 0f);
                SetUpReelReward(0);
            }
            if (secondReel.position.x < reelStopPos.position.x)
            {
                secondReel.position = firstReel.position + new Vector3(750f, 0f, 0f);
                SetUpReelReward(1);
            }

            // The reels move after the wait, so each move happens once per fixed update; the jump
            // checks above see the previous step's positions.
            yield return fixedUpdate;

            firstReel.Translate(Vector3.left * reelSpeed);
            secondReel.Translate(Vector3.left * reelSpeed);
        }
        while (reelSpeed > fakeSpinLength);

        // A start of 1000 means slots farther than that are never chosen, and index 0 is the
        // fallback.
        float shortestDistance = 1000f;
        luckyIndex = 0;
        //Get the closest element
        float currentDistance = 0f;
        for (int i = 0; i < 10; ++i)
        {
            currentDistance = Mathf.Abs(luckyDrawElements[i].transform.position.x - indicator.position.x);
            if (currentDistance < shortestDistance)
            {
                shortestDistance = currentDistance;
                luckyIndex = i;
            }
        }
        //Get the second closest element
        int secondLuckyIndex = (luckyIndex + 1) % 10;
        if (Mathf.Abs(luckyDrawElements[(luckyIndex + 9) % 10].transform.position.x - indicator.position.x) < Mathf.Abs(luckyDrawElements[secondLuckyIndex].transform.position.x - indicator.position.x))
        {
            secondLuckyIndex = (luckyIndex + 9) % 10;
        }

        // The integer Random.Range(0, 10) returns 0–9, so 6–9 keeps the nearest slot (40%) and 0–5
        // picks the neighbour (60%).
        luckyIndex = UnityEngine.Random.Range(0, 10) > 5 ? luckyIndex : secondLuckyIndex;
        currentDistance = luckyDrawElements[luckyIndex].transform.position.x - indicator.position.x;
        // Keeps the speed's size but takes its sign from the chosen slot's offset. For example, an
        // offset of -12 at speed 1.5 gives -1.5, and Translate then moves the reels the other way.
        reelSpeed = Mathf.Abs(currentDistance) / currentDistance * reelSpeed;
        do
        {
            yield return fixedUpdate;
            firstReel.Translate(Vector3.left * reelSpeed);
            secondReel.Translate(Vector3.left * reelSpeed);
        }
        while (Mathf.Abs(luckyDrawElements[luckyIndex].transform.position.x - indicator.position.x) > 4f);

        yield return new WaitForSeconds(0.1f);
        // The spin was already counted in OnClickSpin or AdReward, so this refresh can reveal the
        // gift button.
        UpdateSpinCycleView();
        isSpinning = false;
        spinButton.GetComponentInChildren<tk2dSprite>().color = Color.white;
        spinButton.GetComponentInChildren<tk2dTextMesh>().color = Color.white;
        RewardTools.CollectReward(luckyDrawElements[luckyIndex].GetReward());
    }

    void SetUpReelReward(int reelIndex)
    {
        for (int i = 0; i < 5; ++i)
        {
            luckyDrawElements[reelIndex * 5 + i].SetUp(GetRewardId());
        }
    }

    /// <summary>
    /// Makes a weighted pick using a running sum of probabilities against a roll in [0, 100). At
    /// index i the roll is tested against the sum of entries before i, and the first hit returns
    /// entry i-1. With [50, 30, 20], a roll of 65 fails at 0 and 50 but is below 80 at i=2, giving
    /// entry 1. A roll past every tested sum keeps the last entry, which is set up front.
    /// </summary>
    int[] GetRewardId()
    {
        int[] reward = new int[2];
        int currentProbability = 0;
        float randValue = UnityEngine.Random.Range(0f, 100f);
        reward[0] = luckyDrawData.ids[luckyDrawData.ids.Length - 1];
        reward[1] = luckyDrawData.quantities[luckyDrawData.ids.Length - 1];
        for (int i = 0; i < luckyDrawData.ids.Length; ++i)
        {
            if (randValue < currentProbability)
            {
                reward[0] = luckyDrawData.ids[i - 1];
                reward[1] = luckyDrawData.quantities[i - 1];
                break;
            }
            currentProbability += luckyDrawData.probabilities[i];
        }

        return reward;
    }

    void UpdateSpinCycleView()
    {
        // At or above the threshold, the receive button replaces the counter; below it, the
        // counter shows spins out of 200.
        if (PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle >= SPIN_EXCHANGE_GIFT_THRESHOLD)
        {
            recieveButton.gameObject.SetActive(true);
            spinCounter.gameObject.SetActive(false);
        }
        else
        {
            spinCounter.text = "次:" + PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle + "/" + SPIN_EXCHANGE_GIFT_THRESHOLD;
            spinCounter.gameObject.SetActive(true);
        }
    }

    public void OnClickRecieveGift()
    {
        // Each click claims one gift. With 230 spins, 30 remain and the counter returns; with 450,
        // 250 remain and UpdateSpinCycleView shows the button again.
        if (PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle >= SPIN_EXCHANGE_GIFT_THRESHOLD)
        {

            BoxElement reward = new BoxElement();
            reward.id = luckyDrawData.gift[0];
            reward.quantity = luckyDrawData.gift[1];
            RewardTools.CollectReward(reward);
            PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle -= SPIN_EXCHANGE_GIFT_THRESHOLD;
            recieveButton.gameObject.SetActive(false);
            UpdateSpinCycleView();
        }
    }

    /// <summary>
    /// Set as AdsCtr.Instance.adRewardAction in OnClickSpin. It counts this ad spin toward today's
    /// five and toward the cycle, then spins.
    /// </summary>
    public void AdReward()
    {
        PlayerPrefs.SetInt("ggad_ad_spin_count", PlayerPrefs.GetInt("ggad_ad_spin_count", 0) + 1);
        PlayerDataHandler.Instance.Data.PlayerProgress.TotalSpinTimeInCycle += 1;
        StartCoroutine(Spin());
    }

    /// <summary>
    /// True when today's date is later than the date of the stored spin time; the time of day is
    /// ignored.
    /// </summary>
    bool IsNextDay()
    {
        DateTime lastSpinDay = TimeUtilites.ConvertEpochTimeToDateTime(long.Parse(PlayerPrefs.GetString("ggad_last_spin_day", "0")));
        return DateTime.Now.Date > lastSpinDay.Date;
    }
}
