/*
 * Shows the chapter list, then a chosen chapter's range buttons of ten levels each, then ten level
 * buttons. Awake gathers chapters and level buttons, and Start hides the panel. OpenPanel toggles
 * it; on opening it refreshes every chapter and scrolls the list to the current level's chapter.
 * Showing ranges first hides the level buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILevelChoosePanel : MonoBehaviour
{
    public LevelChapter[] chapters;
    public LevelChapter curChooseChapter;

    public Transform rangeLevelPanel;
    public Transform levelBtnsPanel;

    LevelBtn[] levelBtns;

    public static UILevelChoosePanel instance;

    void Awake()
    {
        instance = this;
        // Only chapters active at Awake are gathered, but the level buttons include inactive ones,
        // since their panel may already be hidden.
        chapters = GetComponentsInChildren<LevelChapter>();
        levelBtns = levelBtnsPanel.GetComponentsInChildren<LevelBtn>(true);
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void OpenPanel()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        for (int i = 0; i < chapters.Length; i++)
        {
            chapters[i].LoadData();
        }
        StartMoveScroll();
    }

    public void ShowRangeLevelBtns(int startLevelId, int endLevelId)
    {
        CloseLevelBtns();
        rangeLevelPanel.gameObject.SetActive(true);
        //每10关一个范围按钮
        for (int i = 0; i < rangeLevelPanel.childCount; i++)
        {
            Transform rangeBtn = rangeLevelPanel.GetChild(i);
            // For a chapter of ids 30 to 59, child 0 reads 31 - 40 and child 2 reads 51 - 60, and
            // a fourth child (start 60) would be hidden. With an end of 44, child 1 is clamped to
            // 41 - 45.
            int rangeStart = startLevelId + i * 10;
            rangeBtn.gameObject.SetActive(rangeStart <= endLevelId);
            if (rangeStart <= endLevelId)
            {
                rangeBtn.GetComponentInChildren<Text>().text = (rangeStart + 1) + " - " + Mathf.Min(rangeStart + 10, endLevelId + 1);
            }
        }
    }

    public void ShowLevels(int startLevelId)
    {
        levelBtnsPanel.gameObject.SetActive(true);
        for (int i = 0; i < levelBtns.Length; i++)
        {
            levelBtns[i].ShowLevel(startLevelId + i);
        }
    }

    public void CloseRangeLevelPanel()
    {
        rangeLevelPanel.gameObject.SetActive(false);
    }

    public void CloseLevelBtns()
    {
        levelBtnsPanel.gameObject.SetActive(false);
    }

    public void StartMoveScroll()
    {
        //自动滚动到当前关卡的章节
        Transform chapterList = chapters[0].transform.parent;
        // The list moves up 300 per chapter, so chapter index 1 ends at y = 300. The kill first
        // stops any earlier scroll from fighting this one.
        int chapterIndex = LevelManager.instance.GetLevelChapterByLevelId(LevelManager.instance.LevelId).transform.GetSiblingIndex();
        chapterList.DOKill();
        chapterList.DOLocalMove(Vector3.up * 300 * chapterIndex, 1f);
    }

    public void BreakAutoMoveScroll()
    {
        chapters[0].transform.parent.DOKill();
    }
}
