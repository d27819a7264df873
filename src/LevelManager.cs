/*
 * Chooses, checks and sets up levels from a list of level words. Once GameData has its words,
 * InitAllLevels reads levelWord.json into listAllLevelChars and removes words recorded earlier as
 * unusable. ResetCurLevel gets the similar words for the level's word from WordTool and splits
 * them into shown and hidden lists. When at least two words stay shown, it rebuilds the board
 * through GameCtrl, WordManager and SpecialMode, restores saved progress and plays the entry
 * animation; otherwise it records the word as unusable, removes it and tries again. The current
 * level, the highest level reached, unusable words and the current level's found words are saved
 * in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DG.Tweening;
using DG.Tweening.Plugins;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// One word per level; the level id is the index into this list.
    /// </summary>
    public List<string> listAllLevelChars;
    public List<string> listAllSimilarWords;
    public List<string> listHideWords = new List<string>();
    public List<string> listFinishWords = new List<string>();
    public List<string> listShowWords;

    string unusualWordStr = string.Empty;

    int levelId;
    int maxRecordLevelId;
    public static LevelManager instance;
    /// <summary>
    /// Level index that the G debug key jumps to.
    /// </summary>
    public int SetLevelId;
    public int levelWordsCount = 1;
    public Image imgDesk;
    public Image imgCup;
    public Transform bgCupPlane;

    Vector3 cupPos;

    string curLevelFinishWordsStr;


    public int LevelId
    {
        get
        {
            return levelId;
        }

        set
        {
            levelId = value;
            PlayerPrefs.SetInt("levelId", levelId);
        }
    }

    public int MaxRecordLevelId
    {
        get
        {
            return maxRecordLevelId;
        }

        set
        {
            maxRecordLevelId = value;
            PlayerPrefs.SetInt("maxRecordLevelId", maxRecordLevelId);
        }
    }

    string UnusualWordStr
    {
        get
        {
            return unusualWordStr;
        }

        set
        {
            // Empty assignments are ignored, so a stored value is never cleared through this
            // setter.
            if (value != string.Empty)
            {
                unusualWordStr = value;
                PlayerPrefs.SetString("unusualWordStr", unusualWordStr);
            }
        }
    }

    public string CurWord
    {
        get
        {
            // levelId must be a valid index into listAllLevelChars, or the list indexer throws.
            return listAllLevelChars[levelId];
        }
    }

    public bool IsComplete
    {
        get
        {
            return PlayerPrefs.GetInt("isComplete", -1) == 1;
        }

        set
        {
            // Any assignment, including false, stores 1.
            PlayerPrefs.SetInt("isComplete", 1);
        }
    }

    void Awake()
    {
        instance = this;
        InitData();
    }

    void Start()
    {
        cupPos = bgCupPlane.localPosition;
    }

    void InitData()
    {
        levelId = PlayerPrefs.GetInt("levelId", 0);
        maxRecordLevelId = PlayerPrefs.GetInt("maxRecordLevelId", 0);
        unusualWordStr = PlayerPrefs.GetString("unusualWordStr", string.Empty);
    }

    void Update()
    {
        // Debug keys: W and S step one level within bounds, G jumps to SetLevelId, and J advances
        // up to 900 levels, running a full reset for each one.
        if (Input.GetKeyDown(KeyCode.W) && LevelId < listAllLevelChars.Count - 1)
        {
            ResetCurLevel(LevelId + 1);
        }
        if (Input.GetKeyDown(KeyCode.S) && LevelId > 0)
        {
            ResetCurLevel(LevelId - 1);
        }
        if (Input.GetKeyDown(KeyCode.G) && SetLevelId < listAllLevelChars.Count - 1)
        {
            ResetCurLevel(SetLevelId);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            for (int i = 0; i < 900; i++)
            {
                if (LevelId < listAllLevelChars.Count - 1)
                {
                    ResetCurLevel(LevelId + 1);
                }
            }
        }
    }

    public void InitAllLevels()
    {
        StartCoroutine("LoadLevelWordJson");
    }


    /// <summary>
    /// Builds the JSON array by hand from listAllLevelChars, one {"word": ...} object per line, and
    /// writes it into streaming assets.
    /// </summary>
    void CreateLevelWordJson()
    {
        StringBuilder sb = new StringBuilder("[\n");

        for (int i = 0; i < listAllLevelChars.Count; i++)
        {
            Word word = new Word();
            word.word = listAllLevelChars[i];
            sb.Append(JsonConvert.SerializeObject(word));
            sb.Append(",\n");
        }
        // Removes the comma from the last ",\n". For example, "[\n{A},\n{B},\n" becomes
        // "[\n{A},\n{B}\n" before "]" is appended.
        sb.Remove(sb.Length - 2, 1);
        sb.Append("]");

        File.WriteAllText(Application.streamingAssetsPath + "/levelWord.json", sb.ToString());
    }

    IEnumerator LoadLevelWordJson()
    {
        WWW www = new WWW(Application.streamingAssetsPath + "/levelWord.json");
        yield return www;
        if (www.isDone && www.bytes.Length > 0)
        {
            string jsonStr = Encoding.UTF8.GetString(www.bytes);
            JsonData levelWords = LitJson.JsonMapper.ToObject(jsonStr);
            // Counts file entries before unusable words are removed, so it can exceed
            // listAllLevelChars.Count afterwards.
            levelWordsCount = levelWords.Count;

            for (int i = 0; i <levelWordsCount; i++)
            {
                listAllLevelChars.Add((string)levelWords[i]["word"]);
            }

            //删除关卡单词
            string[] unusualStr = UnusualWordStr.Split(',');
            // The saved string starts with a comma, so entry 0 is empty and is skipped. For
            // example, ",ABC,DEF" splits into ["", "ABC", "DEF"]. Remove deletes only the first
            // matching level.
            if (unusualStr.Length > 1)
            {
                for (int i = 1; i < unusualStr.Length; i++)
                {
                    listAllLevelChars.Remove(unusualStr[i]);
                }
            }
        }
    }

    public void ResetCurLevel(int levelId)
    {
        // If the background source's volume is 0, PlayDampEnterBg is called before the level is
        // set up.
        if (SoundManager.instance.bgSource.volume == 0)
        {
            SoundManager.instance.PlayDampEnterBg();
        }

        // Goes through the property so the level index is saved.
        LevelId = levelId;

        //获得当前关卡的相似词
        listAllSimilarWords = WordTool.instance.GetAllSimilarWords(CurWord);
        listAllSimilarWords = WordTool.instance.GetRealSimilarWords(listAllSimilarWords, null);

        listShowWords = new List<string>(listAllSimilarWords);
        listHideWords.Clear();
        listFinishWords.Clear();

        // Words are hidden only when there are at least four similar words.
        if (listAllSimilarWords.Count >= 4)
        {
            // Two words are hidden per step, plus one extra step on every third level id. For
            // example, 10 similar words on level 3 give (10 - 2) / 4 = 2, then 3 steps, so 6 are
            // hidden and 4 are shown.
            int hideWordsNumber = (listAllSimilarWords.Count - 2) / 4;
            hideWordsNumber = levelId % 3 == 0 ? hideWordsNumber + 1 : hideWordsNumber;

            for (int i = 0; i < hideWordsNumber; i++)
            {
                listHideWords.Add(listShowWords[1]);
                listShowWords.RemoveAt(1);

                listHideWords.Add(listShowWords[listShowWords.Count - 3]);
                listShowWords.RemoveAt(listShowWords.Count - 3);
            }

            // Extra words beyond WordManager.MAX_WORD_SHOW_COUNT are moved from the shown list
            // into the hidden list.
            while (listShowWords.Count > WordManager.MAX_WORD_SHOW_COUNT)
            {
                listHideWords.Add(listShowWords[1]);
                listShowWords.RemoveAt(1);
            }
        }

        // The level word itself supplies the letters the player touches.
        GameCtrl.instance.levelTouchChars = CurWord;

        // A level needs at least two shown words to be playable; otherwise the else branch
        // discards it.
        if (listShowWords.Count > 1)
        {
            if (levelId > maxRecordLevelId)
            {
                // The record only ever rises; revisiting an earlier level leaves it unchanged.
                MaxRecordLevelId = levelId;
            }

            //重置触碰随机点
            GameCtrl.instance.ResetTouchObjs();

            //清空并重新生成新的关卡单词
            WordManager.instance.ReSetCurLevelWords();

            //存储关卡已完成的单词
            LoadCurLevelData();

            //不同关卡隐藏单词数量，并播放动画
            SpecialMode.instance.InitSpecialMode();

            //UI
            UIHideWordsRewardPanel.instance.UpdateBtnFill();
            UIMenu.instance.UpdateUI();

            //关卡切换入场动画
            LevelStartAnim();
        }
        else
        {
            //记录出现错误单词
            UnusualWordStr = UnusualWordStr + ',' + this.CurWord;

            print(CurWord + "+is unavailable");

            // After removal, the next word moves into the same index, so the same index is
            // retried. If the removed word was last, the new last index is used instead. Retries
            // repeat until a usable word is found.
            listAllLevelChars.Remove(CurWord);
            if (levelId < listAllLevelChars.Count)
            {
                ResetCurLevel(levelId);
            }
            else
            {
                ResetCurLevel(listAllLevelChars.Count - 1);
            }
            // The recursive call already set the chapter, ads and music, so this failed attempt
            // stops here.
            return;
        }

        // Chapter art and music follow the level's range in the level-choose panel.
        LevelChapter chapter = GetLevelChapterByLevelId(LevelId);

        //桌子杯子随章节变化
        imgDesk.sprite = chapter.sprDesk;
        imgCup.sprite = chapter.sprCup;
        bgCupPlane.GetComponent<Image>().sprite = chapter.sprCupPlane;

        //显示广告
        if (ADMOB.Instance().bannerView == null && !ADMOB.Instance().IsNoAd())
        {
            ADMOB.Instance().RequestBanner();
        }
        // Random.Range with integers returns 0 to 99, so after level 9 an interstitial shows on
        // about 20 of every 100 resets unless ads were removed.
        if (LevelId > 9 && Random.Range(0, 100) < 20 && !ADMOB.Instance().IsNoAd())
        {
            ADMOB.Instance().ShowInterstitial();
        }
        // The track name comes from the chapter's child index, so the third chapter plays
        // "chapter2".
        SoundManager.instance.PlayBg("chapter" + chapter.transform.GetSiblingIndex());
    }

    public void LevelStartAnim()
    {
        // Deactivating and then reactivating the menu fires its OnDisable and OnEnable callbacks.
        UIMenu.instance.gameObject.SetActive(false);
        UIMenu.instance.gameObject.SetActive(true);
        // The touch panel and cup plate start 700 units below and slide up over 0.2s. The letters
        // are faded out first and fade back in over 1.5s once the panel arrives.
        GameCtrl.instance.touchItems.parent.localPosition = Vector3.down * 700;
        bgCupPlane.localPosition = Vector3.down * 700;
        Text[] txtTouchs = GameCtrl.instance.txtTouchs;
        foreach (Text text in txtTouchs)
        {
            text.DOFade(0, 0.1f);
        }
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 22, 0.2f).OnComplete(() =>
        {
            foreach (Text text in txtTouchs)
            {
                text.DOFade(1, 1.5f);
            }
        });
        // cupPos is captured in Start, so it is the plate's resting position.
        bgCupPlane.DOLocalMove(cupPos, 0.2f);

        MyWord[] myWords = WordManager.instance.myWords;

        List<MyWord> curLevelWords = new List<MyWord>();
        // Only words active for this level are animated; their letters are scaled to zero and then
        // grown by DoShowWordAnim.
        for (int i = 0; i < myWords.Length; i++)
        {
            if (myWords[i].isActiveAndEnabled)
            {
                curLevelWords.Add(myWords[i]);
            }
        }

        for (int j = 0; j < curLevelWords.Count; j++)
        {
            for (int k = 0; k < curLevelWords[j].charScripts.Length; k++)
            {
                curLevelWords[j].charScripts[k].transform.localScale = Vector3.zero;
            }
            StartCoroutine("DoShowWordAnim", curLevelWords[j]);

        }

        WordTool.instance.RandomTouchCharPos();
    }

    IEnumerator DoShowWordAnim(MyWord myWord)
    {
        for (int i = 0; i < myWord.charScripts.Length; i++)
        {
            // Each letter grows over 0.5s, staggered by 0.05s. Inactive letters are not scaled but
            // still take their 0.05s slot.
            if (myWord.charScripts[i].isActiveAndEnabled)
            {
                Transform charTransform = myWord.charScripts[i].transform;
                charTransform.DOScale(1, 0.5f);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void LevelChangViewAnim()
    {
        // The menu zooms to double size while its images fade out over 1.5s, then snaps back to
        // normal scale and fades back in over 0.1s.
        UIMenu.instance.transform.DOScale(2, 1.5f).OnComplete(() =>
        {
            UIMenu.instance.transform.localScale = Vector3.one;
        });

        Image[] menuImgs = UIMenu.instance.GetComponentsInChildren<Image>();
        for (int i = 0; i < menuImgs.Length; i++)
        {
            // A for-loop variable is shared by all closures, so each callback gets its own copy of
            // the index.
            int curIndex = i;
            menuImgs[i].DOFade(0, 1.5f).OnComplete(() =>
            {
                menuImgs[curIndex].DOFade(1, 0.1f);
            });
        }
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 700, 0.5f);
        bgCupPlane.DOLocalMove(Vector3.down * 700, 0.5f);
    }

    public void LevelFinishAnim()
    {
        StartCoroutine("DelayLevelFinishAnim");
    }

    IEnumerator DelayLevelFinishAnim()
    {
        // Timeline: wait 1s, zoom and fade the menu over 2.5s, show the tip after 1s, slide the
        // words up and the board down, open the finish panel 1.3s later, then reset the words 0.2s
        // after that.
        yield return new WaitForSeconds(1f);

        UIMenu.instance.transform.DOScale(2, 2.5f).OnComplete(() =>
        {
            UIMenu.instance.transform.localScale = Vector3.one;
        });

        Image[] menuImgs = UIMenu.instance.GetComponentsInChildren<Image>();
        for (int i = 0; i < menuImgs.Length; i++)
        {
            int curIndex = i;
            menuImgs[i].DOFade(0, 2.5f).OnComplete(() =>
            {
                menuImgs[curIndex].DOFade(1, 0.1f);
            });
        }

        yield return new WaitForSeconds(1f);
        TipPanel.instance.ShowAccess(0f);

        // The start position is captured before the move so the words can be put back after the
        // panel opens.
        Vector3 wordsObjStartPos = WordManager.instance.transform.localPosition;
        WordManager.instance.transform.DOLocalMove(wordsObjStartPos + Vector3.up * 700, 0.5f);
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 700, 0.5f);
        bgCupPlane.DOLocalMove(Vector3.down * 700, 0.5f);

        yield return new WaitForSeconds(1.3f);
        UILevelFinishPanel.instance.OpenPanel();

        yield return new WaitForSeconds(0.2f);
        WordManager.instance.transform.localPosition = wordsObjStartPos;
    }

    public void LoadCurLevelData()
    {
        // The format is the level word followed by its found words, for example "STAR,RAT,ARTS".
        // The local string hides the field of the same name.
        string curLevelFinishWordsStr = PlayerPrefs.GetString("curLevelFinishWordsStr", string.Empty);
        string[] curLevelFinishWords = curLevelFinishWordsStr.Split(',');
        // Saved progress for another level is ignored. An empty save splits to [""], which fails
        // this check unless CurWord is empty.
        if (curLevelFinishWords[0] != CurWord)
        {
            return;
        }
        for (int i = 1; i < curLevelFinishWords.Length; i++)
        {
            // Each saved word is marked solved at once and removed from the shown words still to
            // find.
            WordManager.instance.GetWordScriptByStr(curLevelFinishWords[i]).FinishWordFast();
            listFinishWords.Add(curLevelFinishWords[i]);
            listShowWords.Remove(curLevelFinishWords[i]);
        }
    }

    public void SaveCurLevelData()
    {
        // Starts with the level word, so every later word is prefixed with a comma. Hidden words
        // are left out. For example, "STAR" with RAT found and hidden ARTS found saves "STAR,RAT".
        string curLevelFinishWordsStr = this.CurWord;
        for (int i = 0; i < listFinishWords.Count; i++)
        {
            if (!listHideWords.Contains(listFinishWords[i]))
            {
                curLevelFinishWordsStr += curLevelFinishWordsStr.Length == 0 ? listFinishWords[i] : "," + listFinishWords[i];
            }
        }
        PlayerPrefs.SetString("curLevelFinishWordsStr", curLevelFinishWordsStr);
    }

    public LevelChapter GetLevelChapterByLevelId(int id)
    {
        for (int i = 0; i < UILevelChoosePanel.instance.chapters.Length; i++)
        {
            // Ranges are inclusive and the first matching chapter wins; an id outside every range
            // falls back to chapter 0.
            if (id >= UILevelChoosePanel.instance.chapters[i].startLevelId && id <= UILevelChoosePanel.instance.chapters[i].endLevelId)
            {
                return UILevelChoosePanel.instance.chapters[i];
            }
        }
        return UILevelChoosePanel.instance.chapters[0];
    }

    /// <summary>
    /// Shape of one entry in levelWord.json, serialized by CreateLevelWordJson.
    /// </summary>
    public class Word
    {
        public string word = string.Empty;
    }
}
