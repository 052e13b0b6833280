/*
 * Plays a loot-box opening for each reward in turn. Show stores the reward list and activates the
 * first reward; Activate resets the timeline and fills in the gun's name, box skin, tier colours,
 * decorations, icons and upgrade text. Update runs an unscaled timer and fires at most one due
 * step per frame, driving the Spine box and Animator triggers until Finish reveals the buttons.
 * Next is wired to the close button and registered with QuanLyScene. It advances only after
 * Finish, and after the last reward it invokes the callback and destroys the popup.
 */
using System;
using UnityEngine;
using Guns;

public class OpenBoxPopup : strange.extensions.mediation.impl.View
{
    public Spine.Unity.SkeletonAnimation boxAnimation;
    public Animator animator;
    public GameObject bgContainer;
    public GameObject buttonContainer;
    public tk2dUIItem closeBtn;
    public tk2dTextMesh gunName;
    public tk2dTextMesh gunUpgradeDescription;
    public tk2dSprite[] gunIcon;
    public OpenBoxDecoration rightDecoObject;
    public OpenBoxDecoration leftDecoObject;
    public OpenBoxDecoration flashDecoObject;
    /// <summary>
    /// Indexed by tier minus one, like tierColors; the left decoration uses the negated position.
    /// </summary>
    public Vector3[] decoPositions;
    public Color[] tierColors;
    /// <summary>
    /// A timeline where each step fires once after elapsedTime passes its time; isDone is cleared
    /// for every reward.
    /// </summary>
    public Step[] steps;

    tk2dSprite[] bgSprites;
    /// <summary>
    /// Counted in unscaled time, so the sequence still runs when timeScale is zero.
    /// </summary>
    float elapsedTime;
    bool isUpgrade;
    /// <summary>
    /// Set by Finish; until then Next ignores clicks.
    /// </summary>
    bool isFinished;
    int rewardIndex;
    LootBoxReward[] rewards;
    ShowOpenBoxParameters param;

    const string TRIGGER_SHOW_GUN = "showGun";
    const string TRIGGER_UPGRADE_GUN = "upgradeGun";
    const string TRIGGER_RESET = "reset";
    const string DISPLAY_UPGRADE_FORMAT = "+{0} {1}";
    const string ATTACK = "attack";
    const string FIRERATE = "firerate";
    const string AOE = "aoe";
    const string AMMO = "ammo";
    const string MAGAZINE = "magazine";
    const string RELOAD = "reload_speed";

    protected override void Awake()
    {
        base.Awake();
        closeBtn.OnClick += Next;
        // Passing true includes inactive children, so hidden background sprites are tinted too.
        bgSprites = bgContainer.GetComponentsInChildren<tk2dSprite>(true);
    }

    public void Show(ShowOpenBoxParameters param)
    {
        // An empty list shows nothing and registers no action.
        if (param.rewardData.Length == 0)
            return;

        this.param = param;
        rewards = param.rewardData;
        gameObject.SetActive(true);
        rewardIndex = 0;
        // rewardIndex is zeroed before Activate because Reset reads it to decide whether to fire
        // the reset trigger.
        Activate(param.rewardData[rewardIndex]);
        QuanLyScene.Instance.addInfoAction(gameObject, "Next");
    }

    void Activate(LootBoxReward rewardData)
    {
        // A null entry hands off to Next, which advances only if isFinished is still set from the
        // previous reward.
        if (rewardData == null)
        {
            Next();
            return;
        }

        Reset();
        isUpgrade = rewardData.upgradeType != GunUpgradeType.None;
        // isUpgrade later decides whether PlayUpgradeGun runs the upgrade animation or finishes at
        // once.
        GunCollectedData gunData = GunInventoryTools.GetGun(rewardData.gunId);
        gunName.text = LanguageManager.GetText(gunData.Name);
        SetBox(gunData.Tier);
        SetTier(gunData.Tier);
        SetGunIcon(gunData.GunId);
        SetGunUpgrade(gunData.GunId, gunData.UpgradeLevel);
    }

    void Reset()
    {
        elapsedTime = 0f;
        isFinished = false;
        for (int i = 0; i < steps.Length; ++i)
        {
            steps[i].isDone = false;
        }
        // The first reward starts from the Animator's initial state; later rewards fire the reset
        // trigger first.
        if (rewardIndex > 0)
        {
            animator.SetTrigger(TRIGGER_RESET);
        }
        buttonContainer.SetActive(false);
    }

    void Next()
    {
        if (!isFinished)
            return;

        // With three rewards, clicks at index 0 and 1 advance, and the click at index 2 closes the
        // popup.
        if (rewardIndex < rewards.Length - 1)
        {
            rewardIndex++;
            Activate(rewards[rewardIndex]);
            return;
        }

        if (param.callback != null)
        {
            param.callback.Invoke();
        }
        GunInventoryTools.GetGun(param.rewardData[rewardIndex].gunId);
        // Unity's Destroy takes effect at the end of the frame, so removeInfoAction still gets the
        // live object.
        Destroy(gameObject);
        QuanLyScene.Instance.removeInfoAction(gameObject);
    }

    void SetBox(Tier tier)
    {
        // The skin name is "box" followed by the tier's integer value, for example "box3".
        boxAnimation.skeleton.SetSkin("box" + (int)tier);
    }

    void SetTier(Tier tier)
    {
        // Tier 1 maps to tierColors[0].
        Color tierColor = tierColors[(int)tier - 1];
        for (int i = 0; i < bgSprites.Length; ++i)
        {
            bgSprites[i].color = tierColor;
        }
        SetDecoObject(tier, tierColor);
    }

    void SetGunIcon(int gunId)
    {
        for (int i = 0; i < gunIcon.Length; ++i)
        {
            gunIcon[i].SetSprite(gunId.ToString());
        }
    }

    /// <summary>
    /// Compares this level's stats with the previous level's and reports only the first one that
    /// rose, in the order attack, fire rate, AOE, ammo, magazine, reload speed. If none rose, the
    /// text is empty.
    /// </summary>
    void SetGunUpgrade(int gunID, int currentLevel)
    {
        if (currentLevel == 0)
            return;

        GunCollectedData current = new GunCollectedData(gunID, gunID, currentLevel);
        GunCollectedData previous = new GunCollectedData(gunID, gunID, currentLevel - 1);
        string description = string.Empty;
        if (current.AttackPower > previous.AttackPower)
        {
            // For example, "+5" followed by the localized name for attack.
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.AttackPower - previous.AttackPower), LanguageManager.GetText(ATTACK));
        }
        else if (current.FireRate > previous.FireRate)
        {
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.FireRate - previous.FireRate), LanguageManager.GetText(FIRERATE));
        }
        else if (current.AOE > previous.AOE)
        {
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.AOE - previous.AOE), LanguageManager.GetText(AOE));
        }
        else if (current.Ammo > previous.Ammo)
        {
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.Ammo - previous.Ammo), LanguageManager.GetText(AMMO));
        }
        else if (current.Magazine > previous.Magazine)
        {
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.Magazine - previous.Magazine), LanguageManager.GetText(MAGAZINE));
        }
        else if (current.ReloadSpeed > previous.ReloadSpeed)
        {
            description = string.Format(DISPLAY_UPGRADE_FORMAT, FormatIncrement(current.ReloadSpeed - previous.ReloadSpeed), LanguageManager.GetText(RELOAD));
        }
        gunUpgradeDescription.text = description;
    }

    /// <summary>
    /// Whole numbers print without decimals, so 5 gives "5"; others use "n1", one decimal with
    /// culture grouping, so 1.2 gives "1.2".
    /// </summary>
    string FormatIncrement(float increment)
    {
        if (increment % 1f == 0f)
            return increment.ToString();
        return increment.ToString("n1");
    }

    void SetDecoObject(Tier tier, Color color)
    {
        rightDecoObject.transform.localPosition = decoPositions[(int)tier - 1];
        leftDecoObject.transform.localPosition = decoPositions[(int)tier - 1] * -1f;
        rightDecoObject.Show(tier, color);
        leftDecoObject.Show(tier, color);
        flashDecoObject.Show(tier, color);
    }

    void Update()
    {
        elapsedTime += Time.unscaledDeltaTime;
        // Only the first due step that is not done fires each frame, so steps whose times have
        // both passed fire on later frames in array order.
        for (int i = 0; i < steps.Length; ++i)
        {
            if (!steps[i].isDone && steps[i].time < elapsedTime)
            {
                ActivateAction(i, steps[i].state);
                break;
            }
        }
        // When the game is paused, the Spine animation is stepped by hand with unscaled time so
        // the box keeps moving.
        if (Time.timeScale == 0f)
        {
            boxAnimation.Update(Time.unscaledDeltaTime);
        }
    }

    void ActivateAction(int index, StepState stepState)
    {
        // Marked done before acting, so Update never fires it again for this reward.
        steps[index].isDone = true;
        if (steps[index].sfx != null)
        {
            SfxManager.PlaySfx(steps[index].sfx);
        }
        switch (stepState)
        {
            case StepState.OpenBox:
                PlayOpenBox();
                break;
            case StepState.Idle:
                PlayIdle();
                break;
            case StepState.ShowGun:
                PlayShowGun();
                break;
            case StepState.UpgradeGun:
                PlayUpgradeGun();
                break;
        }
    }

    void PlayOpenBox()
    {
        // Plays "animation" once, then queues the looping "vongquay" right after it.
        boxAnimation.state.SetAnimation(0, "animation", false);
        boxAnimation.state.AddAnimation(0, "vongquay", true, 0f);
    }

    void PlayIdle()
    {
        Finish();
    }

    void PlayShowGun()
    {
        animator.SetTrigger(TRIGGER_SHOW_GUN);
    }

    void PlayUpgradeGun()
    {
        if (isUpgrade)
        {
            animator.SetTrigger(TRIGGER_UPGRADE_GUN);
            return;
        }

        // With no upgrade, the first Idle step's sound plays here and the popup finishes at once
        // instead of waiting for that step.
        for (int i = 0; i < steps.Length; ++i)
        {
            if (steps[i].state == StepState.Idle && steps[i].sfx != null)
            {
                SfxManager.PlaySfx(steps[i].sfx);
                break;
            }
        }
        Finish();
    }

    /// <summary>
    /// Finish lets Next respond and shows the buttons; it expects a ParticleSystem inside
    /// buttonContainer.
    /// </summary>
    void Finish()
    {
        isFinished = true;
        buttonContainer.SetActive(true);
        buttonContainer.GetComponentInChildren<ParticleSystem>().Play();
    }

    public void OnClickShareOpenLootBox()
    {
    }

    /// <summary>
    /// isDone is runtime-only state and is not serialized with the Inspector data.
    /// </summary>
    [Serializable]
    public struct Step
    {
        public StepState state;
        public float time;
        public AudioClip sfx;
        [NonSerialized]
        public bool isDone;
    }

    /// <summary>
    /// ActivateAction has no case for Start, so a Start step only plays its sound.
    /// </summary>
    public enum StepState
    {
        OpenBox = 0,
        ShowGun = 1,
        Idle = 2,
        UpgradeGun = 3,
        Start = 4,
    }
}
