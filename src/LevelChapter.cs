/*
 * Shows one chapter card covering a span of level ids and routes clicks into the level chooser.
 * LoadData tints the card by its position among its siblings, then either locks it when the
 * highest recorded level comes before the span, or unlocks it and shows progress through the span.
 * ShowRangeLevel stores this card as the chosen chapter on UILevelChoosePanel, which ShowLevels
 * reads to turn a block's sibling index into a starting level id. Pointer enter and exit pause and
 * resume the panel's automatic scrolling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelChapter : MonoBehaviour,IPointerExitHandler,IPointerEnterHandler {

    public int startLevelId;
    public int endLevelId = 29;

    public Image imgBg;

    public Text txtChapterName;

    public Image imgIcon;
    public Sprite sprLockIcon;
    public Sprite sprIcon;
    public Sprite sprMiniIcon;
    public Sprite sprRewardIcon;


    public Image imgFillRate;
    public Sprite sprMaxFillRate;
    public Text txtRangeLevel;
    public Text txtFillRate;

    public string strName = "chapter";
    public string strDetail = ".";

    Button btnShowRangeLevel;

    public Sprite sprDesk;
    public Sprite sprCup;
    public Sprite sprCupPlane;
    void Awake()
    {
        btnShowRangeLevel = GetComponent<Button>();
    }

    public void LoadData()
    {
        txtChapterName.text = strName;

        // Colors cycle by sibling index: with five colors, the card at index 5 reuses the first.
        imgBg.color = MyColor.listBgColor[transform.GetSiblingIndex() % MyColor.listBgColor.Count];

        txtRangeLevel.text = (startLevelId + 1)+ " - " +(endLevelId + 1);

        if (LevelManager.instance.MaxRecordLevelId < startLevelId)
        {
            imgIcon.sprite = sprLockIcon;

            imgBg.transform.SetSiblingIndex(1);

            btnShowRangeLevel.interactable = false;

        }
        else
        {
            imgIcon.sprite = sprIcon;

            imgBg.transform.SetSiblingIndex(0);

            // With startLevelId 0, endLevelId 29 and record 15, fillRate is 15/30 = 0.5 and the
            // text reads "15/30".
            float fillRate = (float)(LevelManager.instance.MaxRecordLevelId - startLevelId) / (endLevelId - startLevelId + 1);
            if (LevelManager.instance.IsComplete) fillRate = 1;
            if (fillRate >= 1)
            {
                imgFillRate.fillAmount = 1;
                imgFillRate.sprite = sprMaxFillRate;
                txtFillRate.text = "Complete!";
            }
            else
            {
                imgFillRate.fillAmount = fillRate;
                txtFillRate.text = (LevelManager.instance.MaxRecordLevelId - startLevelId) + "/" + (endLevelId - startLevelId + 1);
            }


            btnShowRangeLevel.interactable = true;
        }


    }


    public void ShowRangeLevel()
    {
        UILevelChoosePanel.instance.curChooseChapter = this;
        UILevelChoosePanel.instance.ShowRangeLevelBtns(startLevelId, endLevelId);
    }
    public void ShowLevels(Transform indexTrans)
    {
        // Each block covers ten levels: block index 2 in a chapter starting at 30 opens level 50.
        UILevelChoosePanel.instance.ShowLevels(UILevelChoosePanel.instance.curChooseChapter.startLevelId + indexTrans.GetSiblingIndex() * 10);
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        UILevelChoosePanel.instance.BreakAutoMoveScroll();



    }


    public void OnPointerExit(PointerEventData eventData)
    {
        UILevelChoosePanel.instance.StartMoveScroll();
    }
}
