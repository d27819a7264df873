/*
 * Lays out the current level's target words and finds a word's row by its text. Awake registers
 * the singleton and collects the MyWord children; Start caches each one's parent object, which
 * ReSetCurLevelWords shows, hides and scales. ReSetCurLevelWords reads LevelManager's
 * listShowWords and CurWord, so it needs the level data set and Start already run. Pressing Z
 * shakes and fades the first row.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WordManager : MonoBehaviour {

    public const int MAX_WORD_SHOW_COUNT = 8;


    public MyWord[] myWords;

    GameObject[] wordsItem = new GameObject[MAX_WORD_SHOW_COUNT];


    public static WordManager instance;
    void Awake()
    {
        instance = this;

        myWords = GetComponentsInChildren<MyWord>();
    }

	void Start () {

        for (int i = 0; i < myWords.Length; i++)
        {
            wordsItem[i] = myWords[i].transform.parent.gameObject;
        }
	}


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            myWords[0].transform.DOPunchPosition(Vector3.right * 15f, 0.8f,4,1);
            Image[] imgs = myWords[0].GetComponentsInChildren<Image>();
            for (int i=0;i<imgs.Length;i++)
            {
                int curId = i;
                imgs[i].DOFade(0.5f, 0.5f).OnComplete(()=>
                {
                    imgs[curId].DOFade(1, 1.5f);
                });
            }
        }
    }

    public void ReSetCurLevelWords()
    {


        // Scale shrinks as rows or letters grow: 3 words give 1.4 - 0.3 = 1.1, while 6 words of
        // length 5 give 1.08 - 0.45 = 0.63.
        float scale;
        // 两行的时候开始变小
        if (LevelManager.instance.listShowWords.Count <= 4) scale = 1.4f - 0.1f * LevelManager.instance.listShowWords.Count;
        else scale = 1.08f - 0.09f * LevelManager.instance.CurWord.Length;

        
        RectTransform wordGroupRect = GetComponent<RectTransform>();
        GridLayoutGroup wordGridLayout = GetComponent<GridLayoutGroup>();

        // Few but long words use a steeper rule: 3 words of 6 letters give 1.71 - 0.72 = 0.99.
        if (LevelManager.instance.listShowWords.Count <= 4 && LevelManager.instance.CurWord.Length > 4)  scale = -0.12f * LevelManager.instance.CurWord.Length + 1.71f;

        for (int i = 0; i < wordsItem.Length; i++)
        {
            if(i< LevelManager.instance.listShowWords.Count )
            {
                wordsItem[i].SetActive(true);

                // Rows are never enlarged past 1, though the unclamped scale still sizes the grid
                // cells below.
                float scalef = scale > 1f  ? 1f: scale;
                wordsItem[i].transform.localScale = Vector3.one * scalef;
            }
            else
            {
                wordsItem[i].SetActive(false);
            }
        }

        for (int i = 0; i < LevelManager.instance.listShowWords.Count; i++)
        {
            myWords[i].SetWord(LevelManager.instance.listShowWords[i]);
            // Each row is 100 units per letter wide and anchored at half its width, so a 5-letter
            // row is 500 wide at x 250.
            myWords[i].GetComponent<RectTransform>().sizeDelta = new Vector2(LevelManager.instance.CurWord.Length  * 100, 100);
            myWords[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(LevelManager.instance.CurWord.Length * 100 * 0.5f, 0);

        }


        wordGridLayout.cellSize = new Vector2(LevelManager.instance.CurWord.Length * 100 * scale, LevelManager.instance.listShowWords.Count > 4 ? 70 : 88);

        int rowCount = LevelManager.instance.listShowWords.Count > 4 ? 4 : LevelManager.instance.listShowWords.Count;
        // More than four words use a capped four-row height at 0.65: (4*100+30)*0.65 = 279.5;
        // three words give 330.
        wordGroupRect.sizeDelta = new Vector2(600, (rowCount * 100 + 30) * (LevelManager.instance.listShowWords.Count <= 4 ? 1f : 0.65f));




        wordGridLayout.CalculateLayoutInputHorizontal();
        wordGridLayout.CalculateLayoutInputVertical();


    }


    public MyWord GetWordScriptByStr(string str)
    {
        for (int i = 0; i < myWords.Length; i++)
        {
            if (myWords[i].word == str)
            {
                return myWords[i];
            }
        }
        print("not find:"+str);
        return null;
    }
}
