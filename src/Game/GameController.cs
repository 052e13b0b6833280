using System.Collections;
using System.Collections.Generic;
using ApplicationCore.Singletons;
using Enemies;
using GlobalData;
using PlayerData;
using UnityEngine;

/// <summary>
/// The level flow. The level's timeline starts the game and its timer; the waves of the level's data come one
/// after another, each enemy at its time, gate and scales; kills are counted (and told on the event bus) and
/// scored; the time runs on the time panel. All waves killed is a win; the player's health gone is a loss, except
/// in the endless level, which ends there with its reward by kills. A win gives the score as experience.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static int death_count;

    public BaseEnemy finalBoss;
    public int countEnemyFull;
    public LevelData testShow;

    [SerializeField] private EnemyFactory enemyFactory;
    [SerializeField] private TimelineSystem timeline;
    [SerializeField] private TimePanelController timePanel;
    [SerializeField] private int minionId;

    private const int REVIVE_VIDEO = 5;

    private readonly List<BaseEnemy> enemies = new List<BaseEnemy>();
    private readonly List<BaseEnemy> playerMinions = new List<BaseEnemy>();
    private UiGameplayController gameplayUI;
    private int currentWave = -1;
    private int wavesSpawning;
    private int killedEnemies;
    private int score;
    private float gameTime;
    private bool isTimerRunning;
    private bool isStarted;
    private bool isEnded;

    public LevelData CurrentLevelData
    {
        get { return SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel; }
    }

    public List<BaseEnemy> Enemies
    {
        get { return enemies; }
    }

    public List<BaseEnemy> PlayerMinions
    {
        get { return playerMinions; }
    }

    public EnemyFactory EnemyFactory
    {
        get { return enemyFactory; }
    }

    private void Awake()
    {
        Instance = this;
        testShow = IsEndless ? new LevelData() : CurrentLevelData;
        death_count = 0;
    }

    /// <summary>A frame after the scene starts (the player's guns are ready by then), the level's timeline begins.</summary>
    private IEnumerator Start()
    {
        gameplayUI = FindObjectOfType<UiGameplayController>();
        yield return null;
        timeline.Events = new TimelineConfigReader(CurrentLevelData.Timeline).ReadFile();
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire, new int[] { CurrentLevelData.ID, CurrentLevelData.currentHardness }));
        timeline.TriggerEvent(TimelineEventType.GameStart, 0);
    }

    public void StartGame()
    {
        enemyFactory.PoolEnemy();
        countEnemyFull = 0;
        foreach (WaveInfo wave in CurrentLevelData.ListInfoWave)
        {
            countEnemyFull += wave.TotalEnemy();
        }
        updateUICountEnemy();
        isStarted = true;
    }

    public void StartGameTimer()
    {
        isTimerRunning = true;
    }

    public void GenerateNewWave()
    {
        if (currentWave + 1 >= CurrentLevelData.ListInfoWave.Length)
        {
            return;
        }
        currentWave++;
        StartCoroutine(SpawnWave(CurrentLevelData.ListInfoWave[currentWave]));
        timeline.TriggerEvent(TimelineEventType.WaveStart, currentWave);
    }

    private IEnumerator SpawnWave(WaveInfo wave)
    {
        wavesSpawning++;
        float waveStart = Time.time;
        List<int> order = new List<int>();
        for (int i = 0; i < wave.enemyIDs.Length; i++)
        {
            order.Add(i);
        }
        order.Sort((a, b) => wave.spawnTimeValues[a].CompareTo(wave.spawnTimeValues[b]));
        foreach (int i in order)
        {
            while (Time.time - waveStart < wave.spawnTimeValues[i])
            {
                yield return null;
            }
            for (int n = 0; n < wave.numbers[i]; n++)
            {
                ScaledField scale = new ScaledField(wave.hpScales[i], wave.speedScales[i], wave.sizeScales[i]);
                enemyFactory.SpawnEnemy(wave.enemyIDs[i], scale, wave.spawningGates[i]);
                if (EnemyFactory.GetType(wave.enemyIDs[i]) == EnemyType.BOSS)
                {
                    timeline.TriggerEvent(TimelineEventType.BossAppear, 0);
                }
            }
        }
        wavesSpawning--;
    }

    private void Update()
    {
        if (isTimerRunning)
        {
            gameTime += Time.deltaTime;
            timePanel.DisplayTime(gameTime);
        }
        if (isStarted && !isEnded && wavesSpawning == 0 && enemies.Count == 0)
        {
            OnWaveCleared();
        }
    }

    private void OnWaveCleared()
    {
        if (currentWave >= CurrentLevelData.ListInfoWave.Length - 1)
        {
            Win();
        }
        else if (!timeline.TriggerEvent(TimelineEventType.WaveCleared, currentWave))
        {
            GenerateNewWave();
        }
    }

    public void updateUICountEnemy()
    {
        gameplayUI.textCountEnemy.text = killedEnemies + "/" + countEnemyFull;
    }

    public void OnKillEnemy(int enemyId)
    {
        killedEnemies++;
        updateUICountEnemy();
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnKillEnemy, new int[] { enemyId }));
    }

    public void Score(int amount)
    {
        score += amount;
    }

    /// <summary>A minion of the player's appears a little ahead of the player.</summary>
    public void SpawnAMinion()
    {
        Transform player = MapManager.Instance.AttackTarget.transform;
        enemyFactory.SpawnPlayerMinion(minionId, player.position + player.forward * 3f);
    }

    /// <summary>
    /// The player's health is gone: the game stops, the HUD hides and a revive is offered, with an owned revive item,
    /// or else free by a video (the first two deaths) or bought; declining it loses the level, the HUD back under its end.
    /// </summary>
    public void OnPlayerDead()
    {
        death_count++;
        isTimerRunning = false;
        Time.timeScale = 0f;
        gameplayUI.HideGameplayUIElements();
        ItemCollectedData reviveItems = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive);
        if (reviveItems != null && reviveItems.Quantity > 0)
        {
            gameplayUI.revivePopup.Open();
            gameplayUI.revivePopup.e_OnUseReviveItem.AddListener(FindObjectOfType<ReviveItem>().UseItem);
            gameplayUI.revivePopup.e_OnCloseRevivePopUp.AddListener(Lose);
        }
        else
        {
            gameplayUI.buyRevivePopup.Open();
            gameplayUI.buyRevivePopup.e_OnCompleteBuyReviveItem.AddListener(BuyRevive);
            gameplayUI.buyRevivePopup.e_OnCloseRevivePopUp.AddListener(Lose);
        }
    }

    private void BuyRevive()
    {
        if (death_count < 2 && AdsCtr.isAdAvai())
        {
            AdsCtr.Instance.adRewardAction = Revive;
            AdsCtr.loadAd(REVIVE_VIDEO);
        }
        else
        {
            InAppPurchaseMain.Instance.BuyItemInApp(InAppPurchaseMain.REVIVE_SKU);
        }
    }

    /// <summary>The player comes back with full health and shield, the HUD shows again, and the level goes on.</summary>
    public void Revive()
    {
        BuyRevivePopUpController buyPopup = gameplayUI.buyRevivePopup;
        if (buyPopup.gameObject.activeSelf)
        {
            buyPopup.gameObject.SetActive(false);
            QuanLyScene.Instance.removeInfoAction(buyPopup.gameObject);
        }
        MapManager.Instance.AttackTarget.Restore();
        gameplayUI.DisplayGameplayUIElements();
        Time.timeScale = 1f;
        isTimerRunning = true;
    }

    private void Win()
    {
        EndLevel();
        WinPopupController winPopup = gameplayUI.winPopup;
        winPopup.Init();
        PlayerDataHandler.Instance.Data.PlayerProgress.CurrentXP += score;
        winPopup.SetBonusFactor((int)gameTime, killedEnemies, MapManager.Instance.AttackTarget.HealthPercent);
        winPopup.Open();
    }

    private void Lose()
    {
        gameplayUI.DisplayGameplayUIElements();
        if (IsEndless)
        {
            Win();
            return;
        }
        EndLevel();
        gameplayUI.losePopup.Open();
    }

    private void EndLevel()
    {
        isEnded = true;
        isTimerRunning = false;
        StopAllCoroutines();
        if (IsEndless)
        {
            PlayerDataHandler.Instance.Data.PlayerProgress.EndLess.numberOfKilledEnemy = killedEnemies;
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.EndlessLevelCompleted, new int[] { (int)gameTime }));
        }
    }

    private bool IsEndless
    {
        get { return LevelIDTypeChecker.GetType(CurrentLevelData.ID) == LevelIDType.Endless; }
    }
}
