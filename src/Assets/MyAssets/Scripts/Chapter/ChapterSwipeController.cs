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
        float delt = (startPositionX - btnSwipe.Touch.position.x) * swipeMultiplier;
        if (delt == previousDeltaX || !chapterController.IsValidDrag(delt))
            return;

        if(!isMoved)
        {
            isMoved = true;
        }

        previousDeltaX = delt;
        chapterController.Drag(delt);
    }
}
