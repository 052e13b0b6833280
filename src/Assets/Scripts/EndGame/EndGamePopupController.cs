/*
 * Base for the end-of-level popups. Open pauses the game, snapshots mastery points and gold,
 * applies and saves the player's rewards, and initializes the stat, gold, objective and
 * mastery-point views. It then plays a Spine intro and reveals the foreground before calling the
 * overridable DisplayProgress. Subclasses hook in through UpdateProgress, which runs before the
 * save, and DisplayProgress, which runs after the reveal. Every scene-leaving button restores time
 * scale and music volume first.
 */
using ApplicationCore.Singletons;
using GlobalData;
using Guns;
using PlayerData;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class EndGamePopupController : MonoBehaviour
{
	public SkeletonAnimation 	spineAnimation;

	public Animator 			foregroundAnimator;
	public GameObject 			foregroundContainer;

	public EndGameObjectivesContainer 	objectivesContainer;
	public BattleStatsContainer 		battleStatsContainer;
	public MasteryPointDisplayBar 		mpDisplayBar;
	public EndGameGoldView 				goldView;

	public float 				delayShowContainer;

    public AudioClip            sfx;

    private UiGameplayController    gameplayUI;

	ShowOpenBoxParameters 	openBoxParam;
	protected bool	exchangeBoxSuccess;

	const string TRIGGER_SHOW_FOREGROUND = "show";


    public GameObject btnArmory;

    public void Open ()
    {
        gameObject.SetActive (true);
		// Gameplay freezes while the popup is up; Update and the real-time waits keep the popup
		// animating.
		Time.timeScale = 0;

		// Must run before OpenPopUp, so the views are initialized before the reveal calls
		// DisplayProgress.
		SetupDataAndDisplay ();
		StartCoroutine (OpenPopUp ());

        SfxManager.PlaySfx(sfx);

        // Mutes the ambient music for the length of the end-game clip, then restores it.
        StartCoroutine(DisableAmbientSoundWhenSfxIsPlaying());

        if (btnArmory != null)
        {
            // The armory button is hidden for levels 101 and 102.
            if (GameController.Instance.CurrentLevelData.ID == 101 || GameController.Instance.CurrentLevelData.ID == 102)
            {
                btnArmory.SetActive(false);
            }
        }


        // Registers this popup with QuanLyScene together with the "BackToMenu" method name.
        QuanLyScene.Instance.addInfoAction(this.gameObject, "BackToMenu");
	}
    IEnumerator DisableAmbientSoundWhenSfxIsPlaying()
    {
        AmbientMusicPlayer musicPlayer = FindObjectOfType<AmbientMusicPlayer>();

        musicPlayer.UpdateVolume(0);
        // Uses a real-time wait, since timeScale is 0 here.
        yield return new WaitForSecondsRealtime(sfx.length);
        EnableAmbientMusic();
        musicPlayer.PlayAmbientMusic();
    }

    private void EnableAmbientMusic()
    {
        AmbientMusicPlayer musicPlayer = FindObjectOfType<AmbientMusicPlayer>();

        musicPlayer.UpdateVolume(PlayerDataHandler.Instance.Data.Config.MusicVolume);
    }

    /// <summary>
    /// Hands control back to the gameplay UI and resumes time.
    /// </summary>
    public void Close() {
		gameplayUI = FindObjectOfType<UiGameplayController>();
		gameObject.SetActive(false);
		gameplayUI.gameObject.SetActive (true);
		Time.timeScale = 1;
	}

	public void Replay() {
		ExitScene();
        SceneTools.LoadGameplayScene();
	}

	public void Next() {	
		ExitScene();
        SceneTools.LoadScene("MenuScreen");	
	}

	public void 	BackToArmory()
	{	
		ExitScene();
		SceneTools.LoadScene("InventoryScreen");	
	}

	public void 	BackToMenu()
	{	
		ExitScene();
        SceneTools.LoadScene("MenuScreen");

        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

	/// <summary>
	/// Called before every scene load, so the next scene does not start paused or muted.
	/// </summary>
	void	ExitScene ()
	{
		Time.timeScale = 1;
		EnableAmbientMusic ();
	}

	private void Update ()
	{
		// At timeScale 0 the Spine animation would freeze, so it is stepped with unscaled time
		// while paused.
		if (Time.timeScale == 0)
		{
			spineAnimation.Update (Time.unscaledDeltaTime);
		}
	}

	IEnumerator OpenPopUp ()
	{
		spineAnimation.AnimationState.SetAnimation (0, "animation", false);
		yield return StartCoroutine (DisplayForegroundContainer (delayShowContainer));
	}

	/// <summary>
	/// Order matters. Trial guns are dropped, subclass rewards are applied, then the mastery-point
	/// exchange runs on the updated progress, and only then is everything saved.
	/// </summary>
	void	UpdatePlayerData()
	{
        Debug.Log("update player data now 222222222222");
        RemoveTryingGuns ();

		UpdateProgress ();
		ExchangeBox ();		

		PlayerDataHandler.Instance.SaveData ();
	}

	void	RemoveTryingGuns()
	{
		int[] equippedGuns = GunInventoryTools.GetAllEquippedGunIds ();

		for(int i = 0; i < equippedGuns.Length; i++)
		{
			PlayerDataHandler.Instance.Data.GunInventory.RemoveTryingGun (equippedGuns [i]);
		}
	}

	/// <summary>
	/// Hook for subclasses to grant level rewards. It runs inside Open before the save, so anything
	/// it sets is already in place when DisplayProgress runs.
	/// </summary>
	protected virtual void	UpdateProgress()
	{
	}
		
	void	ExchangeBox ()
	{
		Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
		// The exchange is tried against the point threshold of the current box. On success the box
		// is opened right away and its loot is kept in openBoxParam for OpenBox.
		int threshold = LootBoxDataHandler.Instance.Config.GetLpThreshold (progress.CurrentBox);

		exchangeBoxSuccess = progress.ExchangeMasteryPointForBox (threshold);

		if (exchangeBoxSuccess)
		{
			int boxId = LootBoxDataHandler.Instance.Config.GetBoxId (PlayerDataHandler.Instance.Data.PlayerProgress.CurrentBox);
			LootBoxReward[] loots = LootBoxTools.OpenBoxes (new int[] { boxId });

			openBoxParam = new ShowOpenBoxParameters (loots);
		}
	}

	void	SetupDataAndDisplay()
	{
		// These snapshots are taken before UpdatePlayerData changes mastery points and gold, so
		// the views can animate from the old values.
		startMp = PlayerDataHandler.Instance.Data.PlayerProgress.MasteryPoint;
		startGold = GoldHelper.GetCurrentGold ();

		UpdatePlayerData ();

		mpDisplayBar.Init (startMp, exchangeBoxSuccess);
		goldView.Init (startGold);
		objectivesContainer.Init ();
		battleStatsContainer.Init ();
	}

	protected virtual void	DisplayProgress()
	{
	}

	/// <summary>
	/// Shows the opened-box popup only when ExchangeBox succeeded; otherwise it does nothing.
	/// </summary>
	protected void	OpenBox()
	{
		if (openBoxParam != null)
		{
			SignalManager.Instance.showOpenBoxPopupSignal.Dispatch (openBoxParam);
		}
	}

	/// <summary>
	/// Reveal sequence: show the container, wait, trigger the animator and tweens, wait again, then
	/// let the subclass display progress.
	/// </summary>
	IEnumerator	DisplayForegroundContainer(float delay)
	{
		foregroundContainer.SetActive(true);
		yield return StartCoroutine(DelayIgnoreTimeScale (delay));

		foregroundAnimator.SetTrigger(TRIGGER_SHOW_FOREGROUND);
		PlayTweens ();
		yield return StartCoroutine(DelayIgnoreTimeScale (delay));

		DisplayProgress ();
	}

	IEnumerator	DelayIgnoreTimeScale(float delay)
	{
		float startTime = Time.realtimeSinceStartup;

		// The do-while waits at least one frame even for a zero delay. realtimeSinceStartup keeps
		// running at timeScale 0.
		do 
		{
			yield return null;
		} while (Time.realtimeSinceStartup - startTime < delay);
	}

	void	PlayTweens()
	{
		// Passing true includes inactive children, so tweens on hidden objects are started too.
		DG.Tweening.DOTweenAnimation[] tweens = foregroundContainer.GetComponentsInChildren<DG.Tweening.DOTweenAnimation> (true);

		for (int index = 0; index < tweens.Length; index++) 
		{
			tweens [index].DOPlay ();
		}
	}

	/// <summary>
	/// Public so WinPopupController can measure the mastery points and gold gained against them.
	/// </summary>
	public int	startMp;
	public int	startGold;
}
