/*
 * Runs the letter-swipe input. Letters are laid out on a circle, each letter entered while
 * dragging is added to a selection list, and a LineRenderer traces the chain to the pointer every
 * frame. Releasing the mouse passes the spelled word to WordTool, and CheckTouch turns the result
 * code into feedback, level bookkeeping and sounds. The TouchWord setter shows the word
 * upper-cased on a sized background; assigning an empty string fades it out and clears the
 * selection. ResetTouchObjs lays out the letters from levelTouchChars and clears state left from
 * the last swipe.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameCtrl : MonoBehaviour
{
    public Text txtTouchWord;
    public Image imgTouchWordBg;
    public Transform touchItems;
    /// <summary>
    /// Filled in Awake from touchItems' child Text components; index i shows character i of
    /// levelTouchChars.
    /// </summary>
    public Text[] txtTouchs;
    public static GameCtrl instance = null;
    /// <summary>
    /// Screen-space line points, rebuilt each frame while a selection exists.
    /// </summary>
    private Vector3[] touchPos;

    public string TouchWord
    {
        get
        {
            // Reads back lower case, so the word checked is lower case even though it is shown
            // upper case.
            return txtTouchWord.text.ToLower();
        }
        set
        {
            string tempStr = value.ToUpper();
            if (tempStr.Length > 0)
            {
                txtTouchWord.text = tempStr;
                // Background width follows the text's preferred width plus 40 padding; height is
                // fixed at 60.
                imgTouchWordBg.GetComponent<RectTransform>().sizeDelta = new Vector2(txtTouchWord.preferredWidth + 40, 60);
                // A one-character value starts a new selection: kill any fade left from the last
                // clear and restore opaque colours.
                if (value.Length == 1)
                {
                    imgTouchWordBg.DOKill();
                    imgTouchWordBg.color = Color.black;
                    txtTouchWord.DOKill();
                    txtTouchWord.color = Color.white;
                }
            }
            else
            {
                // Fade to 0.9 and then to 0 before emptying the text and collapsing the
                // background, so the checked word stays visible in its result colour.
                imgTouchWordBg.DOFade(0.9f, 0.4f).OnComplete(() =>
                {
                    imgTouchWordBg.DOFade(0, 0.2f).OnComplete(() =>
                    {
                        txtTouchWord.text = string.Empty;
                        imgTouchWordBg.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                    });
                });
                txtTouchWord.DOFade(0.9f, 0.4f).OnComplete(() =>
                {
                    txtTouchWord.DOFade(0, 0.2f);
                });
                // Clearing here also stops Update from redrawing the line.
                listTouchText.Clear();

            }
        }

    }

    public string levelTouchChars;
    public LineRenderer touchLine;
    public int lineWidth = 4;
    /// <summary>
    /// Scale for letters and line width, set per level in ResetTouchObjs.
    /// </summary>
    private float touchCharRate = 1;

    List<Text> listTouchText = new List<Text>();
    /// <summary>
    /// Colour used by ClearTouchLine; CheckTouch replaces it with the result colour, which then
    /// stays until the next check.
    /// </summary>
    private Color checkColor = MyColor.touchLine;

    void Awake()
    {
        instance = this;
        txtTouchs = touchItems.GetComponentsInChildren<Text>();
    }
    void Start()
    {
        Application.runInBackground = true;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIMainPanel.instance.gameObject.activeSelf)
            {
                UIMainPanel.instance.ShowExitPanel(true);
            }
            else
            {
                UIMainPanel.instance.OpenPanel(true);
            }
        }
        if (listTouchText.Count > 0)
        {
            touchPos = new Vector3[listTouchText.Count + 1];
            for (int i = 0; i < listTouchText.Count; i++)
            {
                // Each selected letter becomes a screen point with z reduced by 100.
                touchPos[i] = Camera.main.WorldToScreenPoint(listTouchText[i].transform.position) - Vector3.forward * 100;
            }
            // The last point follows the pointer, except when the pointer rests on the newest
            // letter of a multi-letter chain; then it repeats that letter's point.
            touchPos[touchPos.Length - 1] = TouchItem.isOverText && listTouchText.Contains(TouchItem.curTouchText) && listTouchText[listTouchText.Count - 1] == TouchItem.curTouchText
                                            && listTouchText[0] != TouchItem.curTouchText ? 
                                            touchPos[touchPos.Length - 2] : Input.mousePosition;
            touchLine.positionCount = touchPos.Length;
            // Scale pixels to a 1280-high reference; e.g. a 1920-high screen gives 0.667, and
            // screens 2000 or taller get a further 10%.
            float rate = 1280f / Screen.height;
            rate = Screen.height >= 2000 ? rate * 1.1f : rate;
            for (int i = 0; i < touchPos.Length; i++)
            {
                touchPos[i] *= rate;
            }
            touchLine.SetPositions(touchPos);
            // Releasing the mouse ends the swipe and checks the word.
            if (Input.GetMouseButtonUp(0))
            {
                CheckTouch();

            }
        }
    }



    public void ResetTouchObjs()
    {
        // Letter scale falls 0.05 per letter; e.g. 6 letters gives 1.2 - 0.3 - 0.2 = 0.7.
        touchCharRate = 1.2f - 0.05f * levelTouchChars.Length - 0.2f;
        touchLine.startWidth = lineWidth * touchCharRate;
        touchLine.endWidth = lineWidth * touchCharRate;
        // Letters are spaced evenly around a circle; 4 letters sit 90 degrees apart.
        float deltaAngle = 360f / levelTouchChars.Length;
        float disRate = 150;
        for (int i = 0; i < txtTouchs.Length; i++)
        {

            if (i < levelTouchChars.Length)
            {
                txtTouchs[i].gameObject.SetActive(true);
                txtTouchs[i].text = levelTouchChars[i].ToString().ToUpper();
                // Radius 150 centred at (0, -290), starting at 90 degrees (the top) and going
                // anticlockwise.
                txtTouchs[i].transform.localPosition = new Vector3(disRate * Mathf.Cos(Mathf.Deg2Rad*(90 + i * deltaAngle)),
                    -290 + disRate * Mathf.Sin(Mathf.Deg2Rad * (90 + i * deltaAngle)), 0);
                txtTouchs[i].transform.localScale = Vector3.one * touchCharRate;
            }
            else
            {
                // Slots beyond the level's letter count are hidden.
                txtTouchs[i].gameObject.SetActive(false);
            }

        }

        // Clear the word and selection, then fade the line out in the last check colour.
        TouchWord = string.Empty;
        ClearTouchLine(checkColor);
    }

    public void OnTouchEnter(Text curText)
    {
        if (!listTouchText.Contains(curText))
        {
            // Slot of the entered letter; the entry added below is txtTouchs at this index.
            int i = new List<Text>(txtTouchs).IndexOf(curText);
            curText.DOComplete();
            // Pop effect: start at half size, overshoot to 1.3x, then settle with OutBack.
            curText.transform.localScale = Vector3.one * touchCharRate * 0.5f;
            curText.transform.DOScale(touchCharRate * 1.3f, 0.2f).OnComplete(() =>
             {
                 curText.transform.DOScale(touchCharRate, 0.3f).SetEase(Ease.OutBack);
             });

            listTouchText.Add(txtTouchs[i]);

            // Rebuild the line points in world space and the word from the whole selection; Update
            // replaces the points with screen points next frame.
            Vector3[] curTouchWordPositions = new Vector3[listTouchText.Count];
            string word = string.Empty;
            for (int j = 0; j < curTouchWordPositions.Length; j++)
            {
                curTouchWordPositions[j] = listTouchText[j].transform.position;
                word += listTouchText[j].text;
            }
            // First letter of a swipe: stop any result-colour fade on the line and restore the
            // normal colour.
            if (listTouchText.Count == 1)
            {
                touchLine.DOKill();
                touchLine.startColor = MyColor.touchLine;
                touchLine.endColor = MyColor.touchLine;
            }
            touchLine.positionCount = curTouchWordPositions.Length;
            touchLine.SetPositions(curTouchWordPositions);
            TouchWord = word;
            // The clip name carries the new letter's zero-based position; e.g. the third letter
            // plays "char2".
            SoundManager.instance.PlayClip("char" + (listTouchText.Count - 1));
        }
        else
        {
            // Moving back onto the letter before the last one backtracks by dropping the last
            // letter.
            if (listTouchText.Count > 1 && listTouchText[listTouchText.Count - 2] == TouchItem.curTouchText)
            {

                listTouchText.RemoveAt(listTouchText.Count - 1);
                if (listTouchText.Count == 0)
                {
                    touchLine.positionCount = 0;
                }

                // Rebuild the shown word from the remaining letters.
                TouchWord = GetCurTouchStr();
            }
        }
        print("touch:" + curText.text);
    }

    public string GetCurTouchStr()
    {
        string str = string.Empty;
        for (int i = 0; i < listTouchText.Count; i++)
        {
            str += listTouchText[i].text;
        }
        return str;
    }

    public void OnTouchExit(Text curText)
    {
    }

    public void CheckTouch()
    {
        // Codes 1, 11, 2, 12 and -1 are handled below; any other code only shakes the letters and
        // clears.
        int checkResult = WordTool.instance.CheckTouchWord(TouchWord);
        // Looked up before the switch; only cases 1 and 2 use it.
        MyWord curWord = WordManager.instance.GetWordScriptByStr(TouchWord);
        print("check result:" + checkResult);
        switch (checkResult)
        {
            // Case 1 finishes the board word, moves it from the shown list to the finished list
            // and notifies SpecialMode.
            case 1:
                checkColor = MyColor.green;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOScale(1.2f, 0.2f).OnComplete(() =>
                {
                    imgTouchWordBg.transform.parent.DOScale(1, 0.2f);
                });
                curWord.FinishWord();
                LevelManager.instance.listFinishWords.Add(curWord.word);
                LevelManager.instance.listShowWords.Remove(curWord.word);
                SpecialMode.instance.OnFinishWord(curWord);
                // Range(0,100) yields 0..99, so values 91..99 give a 9% chance; the last entry of
                // listAllSimilarWords always qualifies, and the tip needs words left.
                if(UnityEngine.Random.Range(0,100) > 90 || curWord.word == LevelManager.instance.listAllSimilarWords[LevelManager.instance.listAllSimilarWords.Count - 1])
                {
                    if (LevelManager.instance.listShowWords.Count > 0)
                    {
                        TipPanel.instance.ShowAccess(1.5f);
                    }
                }
                // No words left to show: play the level-finish sequence and empty the finished
                // list before saving.
                if (LevelManager.instance.listShowWords.Count == 0)
                {
                    LevelManager.instance.LevelFinishAnim();
                    LevelManager.instance.listFinishWords.Clear();
                    SoundManager.instance.PlayClip("关卡完成",1.7f);
                }
                LevelManager.instance.SaveCurLevelData();
                SoundManager.instance.PlayClip("完成单词");
                break;
            // Case 11 records the word in GameData only if listFinishHideWords lacks it, then
            // flies hideWordAnimObj from the label toward the button's fill image.
            case 11:
                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOScale(1.2f, 0.2f).OnComplete(() =>
                {
                    imgTouchWordBg.transform.parent.DOScale(1, 0.2f);
                });

                if (!GameData.instance.listFinishHideWords.Contains(TouchWord))
                {

                    GameData.instance.HideWordsStr = TouchWord;
                    UIHideWordsRewardPanel.instance.UpdateBtnFill();
                }
                AnimTool.instance.MoveWorldOpen(UIMenu.instance.hideWordAnimObj, txtTouchWord.transform.position + Vector3.left*10, UIHideWordsRewardPanel.instance.imgHideWordRateOnBtn.transform.position, Ease.InOutCubic, () =>
                 {
                     UIMenu.instance.hideWordAnimObj.SetActive(false);
                 });
                LevelManager.instance.listFinishWords.Add(TouchWord);
                SoundManager.instance.PlayClip("完成单词");
                break;
            // Case 2 only animates: shake the label, punch curWord sideways and dip each of its
            // images to half alpha and back.
            case 2:
                checkColor = MyColor.green;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                curWord.transform.DOPunchPosition(Vector3.right * 15, 0.8f, 4);
                Image[] imgs = curWord.GetComponentsInChildren<Image>();
                for (int i = 0; i < imgs.Length; i++)
                {
                    // Copy the index so each closure fades its own image.
                    int curId = i;
                    imgs[i].DOFade(0.5f, 0.25f).OnComplete(() =>
                    {
                        imgs[curId].DOFade(1, 0.6f);
                    });
                }
                SoundManager.instance.PlayClip("已经完成单词");
                break;
            // Case 12 punches and pulses the hide-words button and shows a tip.
            case 12:
                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                UIMenu.instance.btnHideWords.transform.DOPunchPosition(Vector3.right * 20, 0.8f, 7);
                Image img = UIMenu.instance.btnHideWords.GetComponent<Image>();
                img.DOFade(0.5f, 0.3f).OnComplete(() =>
                {
                    img.DOFade(1, 1);
                });
                TipPanel.instance.ShowTip("Bonus Word Aready Found",1.5f);
                SoundManager.instance.PlayClip("已经完成单词");
                break;
            case -1:
                checkColor = MyColor.red;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                // A one-letter swipe has a 9% chance of showing the swipe hint.
                if (listTouchText.Count == 1 && UnityEngine.Random.Range(0, 100) > 90)
                {
                    TipPanel.instance.ShowTip("Swipe The Letters", 1.5f);
                }
                SoundManager.instance.PlayClip("拼写错误");
                break;
        }
        // Every result except 1 and 11 shakes the selected letters.
        if (checkResult != 1 && checkResult != 11)
        {
            for (int i = 0; i < listTouchText.Count; i++)
            {
                // Finish any running pop or shake first so the new shake starts from a settled
                // state.
                listTouchText[i].transform.DOComplete();
                listTouchText[i].transform.DOShakePosition(0.5f, 20);

            }
        }
        // Runs for every code: clear the label and selection, then fade the line.
        TouchWord = string.Empty;
        ClearTouchLine(checkColor);
    }

    void ClearTouchLine(Color checkColor)
    {
        // Show the result colour for 0.15 s, fade to transparent over 0.5 s, then drop the line's
        // points.
        touchLine.DOColor(new Color2(checkColor, checkColor), new Color2(checkColor, checkColor), 0.15f).OnComplete(() =>
        {
            touchLine.DOColor(new Color2(checkColor, checkColor), new Color2(new Color(0, 0, 0, 0), new Color(0, 0, 0, 0)), 0.5f).OnComplete(() => 
            {
                touchLine.positionCount = 0;
            });
        });
    }

}
