/*
 * Marks one shown word of a level with a coin mark and pays coins when that word is finished.
 * InitSpecialMode picks the last entry of listShowWords and hangs the mark under its word, and
 * OnFinishWord checks each finished word against it.
 */
using DG.Tweening;
using UnityEngine;

public class SpecialMode : MonoBehaviour
{
    public Transform coinMark;

    MyWord specialWord;

    public static SpecialMode instance;

    void Awake()
    {
        instance = this;
    }

    public void InitSpecialMode()
    {
        specialWord = null;
        coinMark.gameObject.SetActive(false);

        //每三关一个金币单词
        if (LevelManager.instance.LevelId % 3 != 0 || LevelManager.instance.listShowWords.Count == 0)
        {
            return;
        }
        specialWord = WordManager.instance.GetWordScriptByStr(LevelManager.instance.listShowWords[LevelManager.instance.listShowWords.Count - 1]);
        coinMark.gameObject.SetActive(true);
        coinMark.parent = specialWord.transform;
        coinMark.localPosition = Vector3.zero;
        // The mark starts at zero scale and grows to 1 over 0.5 s.
        coinMark.localScale = Vector3.zero;
        coinMark.DOScale(1, 0.5f).SetEase(Ease.OutBack);
    }

    public void OnFinishWord(MyWord word)
    {
        if (word != specialWord)
        {
            return;
        }
        specialWord = null;
        coinMark.gameObject.SetActive(false);
        AnimTool.instance.CoinCollect(word.transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 5, () => { GameData.instance.Coin += 10; }, 10);
    }
}
