/*
 * Turns a horizontal swipe on one button into dragging the chapter strip. Down records where the
 * touch started and Update moves the strip by the scaled distance from that point. Release snaps
 * to the nearest chapter through the menu, but only if the strip actually moved.
 */
using UnityEngine;

public class ChapterSwipeController : MonoBehaviour {
    public float swipeMultiplier;
    [SerializeField] MenuController menu;
    [SerializeField] ChapterViewController chapterController;
    [SerializeField] tk2dUIItem btnSwipe;

    float startPositionX;
    float previousDeltaX;
    bool isMoved;

    void Awake()
    {
        btnSwipe.OnDown += Down;
        btnSwipe.OnRelease += Release;

        // previousDeltaX is never reset when a new press starts. It only serves to skip frames
        // whose delta has not changed.
        previousDeltaX = 0f;
    }

	void Down()
    {
        chapterController.BeginDrag();
        isMoved = false;
        startPositionX = btnSwipe.Touch.position.x;
    }
	void Release()
    {
        if (!isMoved)
            return;
        chapterController.EndDrag();
        int chapter = chapterController.GetNearestChapter();
        menu.SetChapter(chapter);
    }

    void Update()
    {
        // A finger moving left gives a positive delta. For example, a start at 300, a current
        // position of 250 and a multiplier of 2 give 100.
        float deltaX = (startPositionX - btnSwipe.Touch.position.x) * swipeMultiplier;
        // Moves that would push the strip past the first or last chapter are dropped. The strip
        // stays where it last was.
        if (deltaX == previousDeltaX || !chapterController.IsValidDrag(deltaX))
            return;

        if(!isMoved)
        {
            isMoved = true;
        }

        previousDeltaX = deltaX;
        chapterController.Drag(deltaX);
    }
}
