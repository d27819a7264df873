/*
 * Checks the game's word rules through the GameTest helpers: which words a level word's letters
 * can spell, how CheckTouchWord codes a touched word, how a level splits into shown and hidden
 * words, when a hint costs coins, and that saved found words are dropped when the level differs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void RepeatedLettersNeedAsManyInTheLevelWord()
    {
        List<string> words = new List<string> { "top", "tot", "toot", "pop" };
        // Each letter counts as often as it appears: stop has one t and one o, so tot, toot and
        // pop drop out.
        Assert.Equal(new[] { "top" }, WordTool.instance.GetRealSimilarWords(words, "stop"));
        Assert.Equal(new[] { "top", "tot", "toot" }, WordTool.instance.GetRealSimilarWords(words, "toot"));
        Play();
        Assert.Equal(new[] { "tea" }, WordTool.instance.GetRealSimilarWords(new List<string> { "tee", "tea" }));
    }

    [Fact]
    public void CheckTouchWordTellsNewFoundAndBonusWordsApart()
    {
        Play();
        WordTool tool = WordTool.instance;
        Assert.Equal(-1, tool.CheckTouchWord("tae"));
        Assert.Equal(1, tool.CheckTouchWord("EAT"));
        Assert.Equal(11, tool.CheckTouchWord("ate"));
        Levels.listFinishWords.AddRange(new[] { "eat", "ate" });
        // A word already in listFinishWords scores one higher: eat goes from 1 to 2 and ate from
        // 11 to 12.
        Assert.Equal(2, tool.CheckTouchWord("eat"));
        Assert.Equal(12, tool.CheckTouchWord("ate"));
    }

    [Fact]
    public void ResetCurLevelSplitsShownAndHiddenWords()
    {
        Play();
        Assert.Equal(new[] { "eat", "tea" }, Levels.listShowWords);
        Assert.Equal(new[] { "ate", "at" }, Levels.listHideWords);
        Levels.ResetCurLevel(1);
        Assert.Empty(Levels.listHideWords);
        Levels.ResetCurLevel(Levels.listAllLevelChars.IndexOf("silver"));
        Assert.Equal(8, Levels.listShowWords.Count);
        // Sorting both sides makes the check order-free: the shown and hidden words together must
        // be exactly the level's similar words.
        Assert.Equal(Levels.listAllSimilarWords.OrderBy(w => w), Levels.listShowWords.Concat(Levels.listHideWords).OrderBy(w => w));
    }

    [Fact]
    public void AHintChargesNothingOnceTheFirstWordShowsOrNoWordIsLeft()
    {
        Play();
        Key("O");
        for (int i = 0; i < 3; i++) Click("Hint");
        Assert.Equal(50, Coin);
        Assert.Null(WordTool.instance.WordTip());
        Assert.Equal(50, Coin);
        SolveLevel();
        int coins = Coin;
        // Once the level is solved no word is left, so the tip returns null and the coin count
        // stays the same.
        Assert.Null(WordTool.instance.WordTip());
        Assert.Equal(coins, Coin);
    }

    [Fact]
    public void SavedWordsOfAnotherLevelAreIgnored()
    {
        // These words are saved as found before the restart, yet after Play none of them count as
        // found.
        PlayerPrefs.SetString("curLevelFinishWordsStr", "pot,top");
        Restart();
        Play();
        Assert.Empty(Levels.listFinishWords);
        Assert.Equal(2, Levels.listShowWords.Count);
    }
}
