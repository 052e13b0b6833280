/*
 * Controls the sideways strip of chapter worlds. Init fills each world from the player's newest
 * level and places the strip at the current chapter. MoveToChapter starts a timed animation that
 * Update eases along moveCurve. The swipe controller instead drives the strip through BeginDrag,
 * Drag, EndDrag and GetNearestChapter. Each kind of movement calls UpdateWorldsAppearance, which
 * scales and fades the worlds by their distance from this object. OnClickExplorePlanet and
 * OnClickBackToGalaxy switch between the chapter strip and the level panel.
 */
using UnityEngine;

public class ChapterViewController : MonoBehaviour
{
    [Header("Worlds")]
    public WorldView[] worlds;
    public Transform chapterContainer;
    public Transform levelContainer;
    public Transform worldContainer;

    [Header("Movement")]
    public float moveDistancePerStep;
    public float moveDuration;
    public AnimationCurve moveCurve;

    [Header("Buttons")]
    public GameObject btnBack;
    public GameObject btnNext;

    int currentChapter;
    float currentDuration;
    Vector3 fromPostion;
    Vector3 toPostion;

    Vector3 dragPosition;
    bool isDragging;
    /// <summary>
    /// True only during a timed move that is not being overridden by a drag.
    /// </summary>
    public bool IsMoving
    {
        get { return currentDuration > 0f && !isDragging; }
    }

    public void OnClickExplorePlanet()
    {
        chapterContainer.gameObject.SetActive(false);
        levelContainer.gameObject.SetActive(true);
        SignalManager.Instance.onOpenExplorePlanetPanelSignal.Dispatch(true);


        // Registers this object with the method name OnClickBackToGalaxy. OnClickBackToGalaxy
        // removes that registration again.
        QuanLyScene.Instance.addInfoAction(gameObject, "OnClickBackToGalaxy");
    }

    public void OnClickBackToGalaxy()
    {
        chapterContainer.gameObject.SetActive(true);
        levelContainer.gameObject.SetActive(false);
        SignalManager.Instance.onOpenExplorePlanetPanelSignal.Dispatch(false);


        QuanLyScene.Instance.removeInfoAction(gameObject);
    }

    public void Init(int currentChapter)
    {
        this.currentChapter = currentChapter;
        isDragging = false;

        for (int i = 0; i < worlds.Length; i++)
        {
            // World index i stands for chapter i + 1.
            PlayerData.LevelState newestLevel = PlayerData.PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(i+1);
            // When a chapter has no newest level, the parameters are null, and SetWorld then only
            // records the text colours.
            WorldViewParameters worldViewParams = newestLevel == null ? null : new WorldViewParameters()
            {
                level = PlayerData.LevelState.ExtractLevelNumber(newestLevel.LevelID),
                title = string.Empty,
                difficulty = newestLevel.State,
                isUnlocked = newestLevel.IsUnlocked,
                isCurrentWorld = i+1 == currentChapter
            };

            // Only a level that is unlocked and not finished gets its objective loaded for the
            // title. Otherwise the title stays empty.
            if (newestLevel != null && newestLevel.IsUnlocked && !newestLevel.IsFinishAll)
            {
                LevelData currentLevelData = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase(newestLevel.LevelID, newestLevel.State);
                if (currentLevelData != null) {
                    worldViewParams.title = currentLevelData.Objective;
                }
            }
            worlds[i].SetWorld(worldViewParams);
        }

        Refresh();

        SetPosition(currentChapter);


        // When returning from the play scene, the level panel opens straight away instead of the
        // chapter strip.
        if(SceneTools.IsReturnFromPlayScene())
        {
            OnClickExplorePlanet();
        }
    }

    public void MoveToChapter(int chapter)
    {
        fromPostion = worldContainer.localPosition;
        // Chapter 1 sits at x = 0 and each later chapter sits one step further left. For example,
        // chapter 3 with a step of 10 gives x = -20.
        toPostion = new Vector3((-chapter + 1) * moveDistancePerStep, 0f, 0f);
        currentChapter = chapter;
        // Setting the remaining time is what starts the animation in Update.
        currentDuration = moveDuration;
    }
    public void BeginDrag()
    {
        // Drag offsets are measured from this saved position, so BeginDrag must come before Drag
        // and IsValidDrag.
        dragPosition = worldContainer.localPosition;
    }
    public void Drag(float delta)
    {
        if(!isDragging)
        {
            isDragging = true;
        }
        worldContainer.localPosition = dragPosition + Vector3.left * delta;
        UpdateWorldsAppearance();
    }
    public void EndDrag()
    {
        isDragging = false;
    }
    /// <summary>
    /// The target x must stay between 0 (chapter 1) and -(worlds - 1) * step. For example, with 3
    /// worlds and a step of 10 the range is -20 to 0, and a start of -10 with a delta of 15 gives
    /// -25, which is rejected.
    /// </summary>
    public bool IsValidDrag(float delta)
    {
        float toPosition = dragPosition.x - delta;
        return (toPosition <= 0f && toPosition >= (worlds.Length - 1) * -moveDistancePerStep);
    }
    /// <summary>
    /// Picks the chapter whose resting x is closest to the strip's current x. For example, at x =
    /// -14 with a step of 10, chapter 2 (distance 4) beats chapter 3 (distance 6). On a tie the
    /// lower chapter wins, because only a strictly smaller distance replaces the current choice.
    /// </summary>
    public int GetNearestChapter()
    {
        int chapter = 0;
        float minimumDistance = int.MaxValue;
        for (int i = 0; i < PlayerData.Progress.NUM_CHAP; i++)
        {
            float idealPosition = -i * moveDistancePerStep;
            float distance = Mathf.Abs(worldContainer.localPosition.x - idealPosition);
            if (distance < minimumDistance)
            {
                minimumDistance = distance;
                chapter = i + 1;
            }
        }
        return chapter;
    }

    void Refresh()
    {
        // The back and next buttons are hidden at the first and last chapter.
        btnBack.SetActive(currentChapter > 1);
        btnNext.SetActive(currentChapter < PlayerData.Progress.NUM_CHAP);

        for (int i = 0; i < PlayerData.Progress.NUM_CHAP; i++)
        {
            worlds[i].RefreshState(i + 1 == currentChapter);
        }
    }

    void SetPosition(int chapter)
    {
        worldContainer.localPosition = new Vector3((chapter - 1) * moveDistancePerStep, 0f, 0f) * -1f;
        UpdateWorldsAppearance();
    }

    void Update()
    {
        if (currentDuration > 0f)
        {
            currentDuration -= Time.deltaTime;
            // This is the fraction of the move that has elapsed. For example, with a duration of
            // 0.5 and 0.4 left it is 0.2. On the last frame the remaining time can go below zero,
            // so the fraction can go slightly above 1.
            float passedTime = (moveDuration - currentDuration) / moveDuration;
            float factor = moveCurve.Evaluate(passedTime);
            worldContainer.localPosition = fromPostion * (1f - factor) + toPostion * factor;
            UpdateWorldsAppearance();
            if (currentDuration <= 0f)
            {
                // The buttons and world highlights are refreshed only once the move has finished.
                Refresh();
            }
        }
        
    }

    void UpdateWorldsAppearance()
    {
        for (int i = 0; i < worlds.Length; i++)
        {
            // Only worlds within one step of this object's x are updated. At distance 0 the factor
            // is 0, which means full size and primary colours, and at one full step it is 1.
            float distance = Mathf.Abs(transform.position.x - worlds[i].transform.position.x);
            if(distance <= moveDistancePerStep)
            {
                float factor = distance / moveDistancePerStep;
                float evaluated = moveCurve.Evaluate(factor);

                worlds[i].UpdateDisplay(evaluated);
            }
        }
    }
}
