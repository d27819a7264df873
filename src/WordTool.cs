/*
 * Picks candidate level words and answers in-level word queries for a letter puzzle.
 * GetAllLevelChars steps through GameData's listLetter3 to listLetter8 lists and keeps a word when
 * at least three sub-words can be formed from its letters. It also skips a word when an anagram of
 * it has already been kept. Sub-words are matched by letter set first, then filtered by
 * repeated-letter counts built by GetLevelCharCountDic, which GetTouchChars also uses to pad the
 * current word with missing repeats. CheckTouchWord, WordTip and RandomTouchCharPos read
 * LevelManager and GameCtrl state. The shuffle is locked for 0.6 s by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;
using DG.Tweening;
public  class WordTool:MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts reach the tool through it, and a later Awake replaces it.
	/// </summary>
	public static WordTool instance;
    /// <summary>
    /// Sampling cap per word list, indexed by the list's position in
    /// GameData.instance.listGameLetters; the list size divided by it gives a step, e.g. 1000 words
    /// at position 3 gives 1000 / 310 = 3, so every third word is tried.
    /// </summary>
    private List<int> listWordLimit = new List<int> { 0, 50, 65, 310, 400, 300, 300, 200, };
    /// <summary>
    /// Coins WordTip charges, only when it actually reveals a letter.
    /// </summary>
    public const int TIP_NEED_COIN = 50;
    /// <summary>
    /// Cleared for 0.6 s by DelayCanRandomPos so repeated taps cannot start overlapping shuffles.
    /// </summary>
    public bool isCanRandomPos = true;
    private void Awake()
	{
		instance = this;
    }
    
    /// <summary>
    /// Kept words block later same-length anagrams, so the order of the lists and of words inside
    /// them decides which anagram survives.
    /// </summary>
    public List<string> GetAllLevelChars()//获取所有关卡类型的字
    {
        List<string> listLevelChars = new List<string>();
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter3, listLevelChars);
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter4, listLevelChars);
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter5, listLevelChars);
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter6, listLevelChars);
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter7, listLevelChars);
        AddALetterSimilarWordsToLevelChars(GameData.instance.listLetter8, listLevelChars);
        print("all level chars num: " + listLevelChars.Count);
        return listLevelChars;
    }
    void AddALetterSimilarWordsToLevelChars(List<string> curListLetter, List<string> listLevelChars)
    {
        int wordInterval = curListLetter.Count / listWordLimit[GameData.instance.listGameLetters.IndexOf(curListLetter)];
        // A list shorter than its cap gives a step of 0, which would never advance the loop, so it
        // is raised to 1.
        wordInterval = wordInterval < 1 ? 1 : wordInterval;
        for (int i = 0; i < curListLetter.Count; i += wordInterval)
        {
            // The word itself passes both filters, so it counts toward the three required
            // sub-words.
            List<string> tempSimilarWords = GetAllSimilarWords(curListLetter[i]);
            tempSimilarWords = GetRealSimilarWords(tempSimilarWords, curListLetter[i]);
            if (tempSimilarWords.Count >= 3)
            {
                bool hasSameLengthSimilarLevelChars = false;
                // 一样长度的相同字母组合的词只能出现一次
                for (int j = 0; j < listLevelChars.Count; j++)
                {
                    // Only same-length words can be anagrams, so others are skipped before the
                    // sort-based comparison.
                    if (listLevelChars[j].Length != curListLetter[i].Length)
                        continue;
                    if (IsSimilarWordAtSameLength(listLevelChars[j], curListLetter[i]))
                    {
                        hasSameLengthSimilarLevelChars = true;
                        break;
                    }
                }
                if (!hasSameLengthSimilarLevelChars)
                {
                    listLevelChars.Add(curListLetter[i].ToLower());
                }
            }
        }
    }
    /// <summary>
    /// 一样长度的相同字母组合的词只能出现一次
    /// </summary>
    bool IsSimilarWordAtSameLength(string word1, string word2)
    {
        bool isSimilar = true;
        if (word1.Length != word2.Length)
            return false;
        // Sorting both letter lists lines anagrams up position by position, e.g. "stop" and "post"
        // both become o,p,s,t.
        List<char> word1CharList = new List<char>(word1.ToCharArray());
        word1CharList.Sort();
        List<char> word2CharList = new List<char>(word2.ToCharArray());
        word2CharList.Sort();
        // 只要有一个字母对不上，就不相等
        for (int i = 0; i < word1CharList.Count; i++)
        {
            if (word1CharList[i] != word2CharList[i])
            {
                isSimilar = false;
                break;
            }
        }
        return isSimilar;
    }

    /// <summary>
    /// Returns every word in the list whose letters all occur in oriStr; repeat counts are ignored
    /// here, so for "miss" the word "sss" passes and is removed later by GetRealSimilarWords.
    /// </summary>
    List<string> GetAWordSimilarWordsByLetter(string oriStr, List<string> letter)
    {
        List<string> curSimilarWords = new List<string>();
        for (int i = 0; i < letter.Count; i++)
        {
            bool isContainAllWordChars = true;
            // 相似字词的每个字符都要出现在原词中
            for (int j = 0; j < letter[i].Length; j++)
            {
                if (!oriStr.Contains(letter[i][j].ToString()))
                {
                    isContainAllWordChars = false;
                    break;
                }
            }
            if (isContainAllWordChars)
            {
                curSimilarWords.Add(letter[i]);
            }
        }
        return curSimilarWords;
    }

    public List<string> GetAllSimilarWords(string oriStr)
    {
        List<string> allSimilarWords = new List<string>();
        // The list at index Length - 2 is used as the same-length list; e.g. a 5-letter word uses
        // index 3 and also scans indexes 1 and 2, while a 3-letter word scans indexes 0 and 1.
        int oriLetterIndex = oriStr.Length - 2;
        List<string> curLetter = GameData.instance.listGameLetters[oriLetterIndex]; // 先把小于原单词长度的相似字词放进列表
        // 判断小于当前长度的字母单词的相似字符
        if (oriLetterIndex - 2 >= 0)
            allSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, GameData.instance.listGameLetters[oriLetterIndex - 2]));
        if (oriLetterIndex - 1 >= 0)
            allSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, GameData.instance.listGameLetters[oriLetterIndex - 1]));

        // 判断当前长度的相似字符
        allSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, curLetter));
        return allSimilarWords;
    }
    /// <summary>
    /// 获取有效的相似字词
    /// 每个相似字词必须含有两个或以上同样的字母，根据对应的字母出现的最多次数来判断
    /// 例如：  当oriStr是miss时，含有少三个s的相似字词就不是有效的
    /// </summary>
    /// <param name="listSimilarWords"></param>
    /// <param name="tarWord"></param>
    public List<string> GetRealSimilarWords(List<string> listSimilarWords,string tarWord = null)
    {
        // Removals go to this copy so the loop over listSimilarWords keeps valid indexes.
        List<string> listRealSimilarWords = new List<string>(listSimilarWords);
        // Built once, at the first repeated letter, and reused for every word; a null tarWord
        // makes GetLevelCharCountDic count LevelManager's current word.
        Dictionary<char, int> levelTypeCharCountDic = null;
        for (int i = 0; i < listSimilarWords.Count; i++)
        {
            string tempWord = listSimilarWords[i];
            for (int j = 0; j < tempWord.Length; j++)
            {
                int tempSameCharCount = 0;

                // 统计当前字母出现的个数
                int index = 0;
                char curTempChar = tempWord[j];
                // Counts occurrences by repeated IndexOf from just past each hit, stopping once a
                // hit is the last character; e.g. 's' in "siss" gives 3.
                while ((index = tempWord.IndexOf(curTempChar, index)) >= 0)
                {
                    tempSameCharCount++;
                    if (index == tempWord.Length - 1)
                        break;
                    index++;
                }
                if (tempSameCharCount >= 2)
                {
                    // 当前字母出现2次，则看目标字母是否也含有至少2个这个字母
                    // 这个字母字典很耗性能，当前目标字母是一样的时候最好传入这个字母
                    if (levelTypeCharCountDic == null)
                    {
                        levelTypeCharCountDic = GetLevelCharCountDic(tarWord);
                    }
                    
                    //如果含有这个字母，并且累计出现大于等于当前相似字母字符串的出现次数，合法
                    if (levelTypeCharCountDic.ContainsKey(curTempChar) && levelTypeCharCountDic[curTempChar] >= tempSameCharCount)
                    {
                        continue;
                    }
                    else
                    {
                        // 不合法的相似字母，从后续的列表中剔除
                        listRealSimilarWords.Remove(listSimilarWords[i]);
                        continue;
                    }
                }

            }
        }
        return listRealSimilarWords;
    }

    /// <summary>
    /// -1 未触碰，  1触碰到新词，  2触碰到已经有的词，  11/12 为隐藏词
    /// </summary>
    /// <returns>The word.</returns>
    /// <param name="curStr">Current state.</param>
    public int CheckTouchWord(string curStr)
    {
        // Stays -1 when curStr matches no entry of listAllSimilarWords; the first match ends the
        // search.
        int touchWordIndex = -1;
        curStr = curStr.ToLower();
        for (int i = 0; i < LevelManager.instance.listAllSimilarWords.Count; i++)
        {
            if (curStr == LevelManager.instance.listAllSimilarWords[i])
            {
                // Finished status is checked before hidden status, so a finished hidden word gives
                // 12 and an unfinished one 11.
                if (!LevelManager.instance.listFinishWords.Contains(curStr))
                {
                    if (LevelManager.instance.listHideWords.Contains(curStr))
                    {
                        touchWordIndex = 11;
                    }
                    else
                    {
                        touchWordIndex = 1;
                    }
                }
                else
                {
                    if (LevelManager.instance.listHideWords.Contains(curStr))
                    {
                        touchWordIndex = 12;
                    }
                    else
                    {
                        touchWordIndex = 2;
                    }
                }
                break;
            }
        }
        return touchWordIndex;
    }
    /// <summary>
    /// 提示
    /// </summary>
    public Text WordTip()
    {
        Text curTouchText = null;
        // Without enough coins the shop opens and nothing is revealed or charged.
        if (GameData.instance.Coin < TIP_NEED_COIN)
        {
            UIShopPanel.instance.ShowPanel(true);
            return curTouchText;
        }
        if (LevelManager.instance.listShowWords.Count < 0)
        {
            return curTouchText;
        }
        else if (LevelManager.instance.listShowWords.Count == 0)
        {
            return curTouchText;
        }
        // A tip is given only while the last character of the first shown word is fully
        // transparent; if it is visible, null is returned and no coins are spent.
        MyWord wordScript = WordManager.instance.GetWordScriptByStr(LevelManager.instance.listShowWords[0]);
        if (wordScript.charScripts[wordScript.word.Length - 1].txtChar.color.a == 0)
        {
            // Reveals the first transparent character with a one-second fade and charges once;
            // e.g. for "cat" with only c shown, a fades in.
            for (int i = 0; i < wordScript.charScripts.Length; i++)
            {
                if (wordScript.charScripts[i].txtChar.color.a == 0)
                {
                    wordScript.charScripts[i].txtChar.DOFade(1f, 1f);
                    curTouchText = wordScript.charScripts[i].txtChar;
                    GameData.instance.Coin -= TIP_NEED_COIN;
                    break;
                }
            }
        }
        return curTouchText;
    }
    /// <summary>
    /// 随机触碰字位置
    /// </summary>
    public void RandomTouchCharPos()
    {
        // 避免快速点击赠送
        if (!isCanRandomPos)
            return;
        // 创建相同长度的集合
        List<Text> tempTextList = new List<Text>();
        // Takes the first CurWord.Length touch texts, so txtTouchs needs at least that many
        // entries.
        for (int i = 0; i < LevelManager.instance.CurWord.Length; i++)
        {
            tempTextList.Add(GameCtrl.instance.txtTouchs[i]);
        }
        int tempTextCount = tempTextList.Count;
        // Each tile moves to the position of a tile drawn without replacement, giving a random
        // permutation; positions are read when the shuffle starts, and the 0.6 s lock outlasting
        // the 0.5 s tweens keeps them from being read mid-move.
        for (int i = 0; i < tempTextCount; i++)
        {
            // 从临时的集合中随机一个字
            Text tempText = tempTextList[UnityEngine.Random.Range(0, tempTextList.Count)];
            // 从临时的集合中删除这个字
            tempTextList.Remove(tempText);
            //把这个字的位置赋值给当前触碰字
            GameCtrl.instance.txtTouchs[i].transform.DOLocalMove(tempText.transform.localPosition, 0.5f);
        }
        // Started by name, so renaming DelayCanRandomPos breaks this call without a compile error.
        StartCoroutine("DelayCanRandomPos");
    }
    /// <summary>
    /// 延时执行随机字
    /// </summary>
    /// <returns>The can random position.</returns>
    IEnumerator DelayCanRandomPos()
    {
        // Runs inside the StartCoroutine call, so the flag is already false when
        // RandomTouchCharPos returns.
        isCanRandomPos = false;
        yield return new WaitForSeconds(0.6f);
        isCanRandomPos = true;
    }
    /// <summary>
    /// 计算出触碰的字
    /// </summary>
    /// <returns>The touch chars.</returns>
    public string GetTouchChars()
    {
        // Builds the letters to offer: starts from CurWord and appends any letter that a shown
        // word repeats more times than CurWord holds.
        List<string> listOriWords = LevelManager.instance.listShowWords;
        StringBuilder oriCharBuilder = new StringBuilder(LevelManager.instance.CurWord);
        Dictionary<char, int> levelTypeCharCountDic = null;
        for (int i = 0; i < listOriWords.Count; i++)
        {
            string tempWord = listOriWords[i];
            for (int j = 0; j < tempWord.Length; j++)
            {
                int tempSameCharCount = 0;

                // 统计当前字母出现的个数
                int index = 0;
                char curTempChar = tempWord[j];
                while ((index = tempWord.IndexOf(curTempChar, index)) >= 0)
                {
                    tempSameCharCount++;
                    if (index == tempWord.Length - 1)
                        break;
                    index++;
                }
                if (tempSameCharCount >= 2)
                {
                    // 当前字母出现2次，则看目标字母是否也含有至少2个这个字母
                    // 这个字母字典很耗性能，当前目标字母是一样的时候最好传入这个字母
                    if (levelTypeCharCountDic == null)
                    {
                        // Counts come from CurWord and are raised as letters are appended, so a
                        // later word needing the same count adds nothing; a repeated letter absent
                        // from CurWord makes the indexer throw KeyNotFoundException.
                        levelTypeCharCountDic = GetLevelCharCountDic();
                    }

                    //如果含有这个字母，并且累计出现大于等于当前相似字母字符串的出现次数，合法
                    if (levelTypeCharCountDic[curTempChar] >= tempSameCharCount)
                    {
                        continue;
                    }
                    else
                    {
                        // E.g. CurWord "mis" and shown word "miss": s needs 2 and has 1, so one s
                        // is appended, giving "miss".
                        int repeatCharNum = tempSameCharCount - levelTypeCharCountDic[curTempChar];

                        // 缺少几个字母就追加几个字母
                        for (int num = 0; num < repeatCharNum; num++)
                        {
                            oriCharBuilder.Append(curTempChar);
                        }
                        // 更新字典记录
                        levelTypeCharCountDic[curTempChar] = tempSameCharCount;

                    }
                }

            }
        }
        // Diagnostic output when the result outgrows the last shown word's length.
        if (oriCharBuilder.ToString().Length > listOriWords[listOriWords.Count - 1].Length)
        {
            for (int i = 0; i < listOriWords.Count; i++)
            {
                print("-" + listOriWords[i]);
            }
        }
        return oriCharBuilder.ToString();
    }
    /// <summary>
    /// 获取出现的最多个数的字母
    /// </summary>
    /// <returns>The level char count dic.</returns>
    Dictionary<char, int> GetLevelCharCountDic(string levelWord = null)
    {
        // Null selects LevelManager's current word.
        string tempLevelWord = null;
        if (levelWord == null)
        {
            tempLevelWord = LevelManager.instance.CurWord;
        }
        else
        {
            tempLevelWord = levelWord;
        }

        Dictionary<char, int> levelTypeCharCountDic = new Dictionary<char, int>();

        for (int j = 0; j < tempLevelWord.Length; j++)
        {
            int curLevelCharCount = 0;
            int index = 0;
            char curTempLevelChar = tempLevelWord[j];
            // Each letter is counted at its first occurrence only; e.g. "miss" yields m:1, i:1,
            // s:2.
            if (levelTypeCharCountDic.ContainsKey(curTempLevelChar))
                continue;
            while ((index = tempLevelWord.IndexOf(curTempLevelChar, index)) >= 0)
            {
                curLevelCharCount++;
                if (index == tempLevelWord.Length - 1)
                    break;
                index++;
            }
            levelTypeCharCountDic.Add(curTempLevelChar, curLevelCharCount);
        }
        return levelTypeCharCountDic;
    }

}
