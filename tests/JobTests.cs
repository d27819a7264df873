/*
 * Each Fact drives the game through the host and checks four things: the screen text, the console
 * log (sounds, ads, billing), the game's singletons and the saved PlayerPrefs. xUnit builds a new
 * instance for each Fact, so the GameTest constructor gives every test empty preferences and 100
 * coins, as the shop and hint tests show. Several tests use developer keys (W, J, O, G) to reach a
 * level or coin count quickly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the example host.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartLoadsTheWordsAndLevelsAndShowsTheMainPanel()
    {
        Assert.Contains("at", GameData.instance.listLetter2);
        Assert.Contains("tea", GameData.instance.listLetter3);
        Assert.Contains("balance", GameData.instance.listLetter7);
        Assert.Equal(7, GameData.instance.listGameLetters.Count);
        Assert.Equal(42, Levels.listAllLevelChars.Count);
        Assert.EndsWith("[MainPanel]\nbuttons: Play Levels", host.Screen());
    }

    [Fact]
    public void PlayStartsTheSavedLevelWithItsChapter()
    {
        PlayerPrefs.SetInt("levelId", 31);
        Restart();
        Play();
        string screen = host.Screen();
        // Substring(7) drops "words: ", and the rows are split on double spaces; a row made only
        // of underscores is an unfound word, and level 31 starts with 8 of them.
        Assert.Equal(8, Line("words: ").Substring(7).Split("  ").Count(w => w.Trim('_', ' ') == ""));
        // The wheel letters, sorted with spaces removed, give the level's letter set whatever
        // order the wheel shows.
        Assert.Equal("GINPRS", string.Concat(Line("wheel: ").Substring(7).Replace(" ", "").OrderBy(c => c)));
        Assert.Equal(10, Levels.listHideWords.Count);
        Assert.Contains("art desk2 cup2 plate2", screen);
        Assert.Contains("sound: chapter1", console.ToString());
        Assert.Contains("ad: banner", console.ToString());
    }

    [Fact]
    public void ALevelWordTurnsGreenShowsAndIsSaved()
    {
        Play();
        Swipe("tetea");
        host.Run(3);
        string screen = host.Screen();
        Assert.Contains("swiped TEA: green", screen);
        Assert.Contains("words: ___  TEA", screen);
        Assert.Contains("praise: ", screen);
        Assert.Equal("tea,tea", PlayerPrefs.GetString("curLevelFinishWordsStr"));
    }

    [Fact]
    public void ABonusWordScoresOnceThenTips()
    {
        Play();
        Swipe("ate");
        Assert.Contains("swiped ATE: yellow", host.Screen());
        Assert.Equal(1, GameData.instance.HideWordsScore);
        // The button fill is score over limit: 1 bonus word of a limit of 10 gives 0.1, checked to
        // 3 decimal places.
        Assert.Equal(0.1f, UIHideWordsRewardPanel.instance.imgHideWordRateOnBtn.fillAmount, 3);
        Swipe("ate");
        Assert.Contains("tip: Bonus Word Aready Found", host.Screen());
        Assert.Equal(1, GameData.instance.HideWordsScore);
    }

    [Fact]
    public void AFoundWordShakesItsRowAndAnUnknownOneIsRed()
    {
        Play();
        Swipe("tea");
        Transform row = WordManager.instance.GetWordScriptByStr("tea").transform;
        float x = row.localPosition.x;
        // Swiping without Run lets the next 0.1 second catch the row mid-shake; one more second
        // brings it back to its x.
        host.Swipe("tea");
        host.Run(0.1f);
        Assert.NotEqual(x, row.localPosition.x);
        host.Run(1);
        Assert.Equal(x, row.localPosition.x);
        Swipe("tae");
        Assert.Contains("swiped TAE: red", host.Screen());
    }

    [Fact]
    public void FinishingALevelOpensTheFinishPanelWhoseNextGoesOn()
    {
        Play();
        SolveLevel();
        Assert.Contains("[LevelFinishPanel]", host.Screen());
        Click("Next");
        Assert.Equal(1, Levels.LevelId);
        Assert.Equal(1, Levels.MaxRecordLevelId);
        // J jumps to the last level, so solving it and pressing Next completes the game.
        Key("J");
        SolveLevel();
        Click("Next");
        Assert.True(Levels.IsComplete);
        Assert.Contains("Chapter1: Chapter 1 1 - 30 Complete!", host.Screen());
    }

    [Fact]
    public void CoinsBonusLevelAndFoundWordsComeBack()
    {
        Play();
        // Three W presses reach level 3. OWN is a level word there, NOW scores one bonus word and
        // O adds coins; a restart must bring all of this back.
        for (int i = 0; i < 3; i++) Key("W");
        Swipe("own");
        Swipe("now");
        Key("O");
        int coins = Coin;
        Restart();
        Play();
        Assert.Equal(3, Levels.LevelId);
        Assert.Equal(coins, Coin);
        Assert.Equal(1, GameData.instance.HideWordsScore);
        Assert.Contains("words: __  OWN  ___(coin)", host.Screen());
        Assert.DoesNotContain("own", Levels.listShowWords);
    }

    [Fact]
    public void AHintShowsTheNextLetterForFiftyCoinsOrOpensTheShop()
    {
        Play();
        Click("Hint");
        // Each hint costs 50 coins: 100 becomes 50 and then 0. The third hint, with no coins left,
        // opens the shop instead of revealing a letter, so the first word shows only EA_.
        Assert.Equal(50, Coin);
        Assert.StartsWith("words: E__  ___", Line("words: "));
        Click("Hint");
        Click("Hint");
        Assert.Equal(0, Coin);
        Assert.StartsWith("words: EA_", Line("words: "));
        Assert.Contains("[ShopPanel]", host.Screen());
    }

    [Fact]
    public void ShuffleTradesPlacesOnceWithinAShortTime()
    {
        Play();
        Key("G");
        host.Run(1);
        // Places lists the current word's letter positions sorted as text, so the check compares
        // the set of places, not which letter sits at each.
        string Places() => string.Join(" ", GameCtrl.instance.txtTouchs.Take(Levels.CurWord.Length)
            .Select(t => $"{t.transform.localPosition.x:F0},{t.transform.localPosition.y:F0}").OrderBy(p => p));
        string before = Places();
        host.Click("Shuffle");
        // The second click lands while isCanRandomPos is still false after the first, so the
        // letters trade places only once; after a second shuffling is allowed again.
        host.Click("Shuffle");
        Assert.False(WordTool.instance.isCanRandomPos);
        host.Run(1);
        Assert.True(WordTool.instance.isCanRandomPos);
        Assert.Equal(before, Places());
    }

    [Fact]
    public void TheBonusRewardPaysKeepsTheSurplusAndRaisesTheLimit()
    {
        Play();
        GameData.instance.HideWordsScore = 12;
        Click("Bonus");
        // With a score of 12 and a limit of 10 the reward is 15 coins. Get pays it (100 + 15 =
        // 115), keeps the surplus 12 - 10 = 2 and raises the limit to 20.
        Assert.Contains("12／10 15", host.Screen());
        Click("Get");
        Assert.Equal(115, Coin);
        Assert.Equal(2, GameData.instance.HideWordsScore);
        Assert.Equal(20, GameData.instance.hideWordsRewardLimit);
    }

    [Fact]
    public void TheDailyBonusOpensOnceADay()
    {
        // DayOfYear % 366 + 1 is a different day from today in 1..366 (tomorrow, or 1 on day 366),
        // so the daily bonus opens on start.
        PlayerPrefs.SetInt("dayOfYear", DateTime.Now.DayOfYear % 366 + 1);
        Restart();
        host.Run(1);
        Click("Box2");
        int bonus = int.Parse(DailyBonusPanel.instance.txtCoin.text.Split(' ')[0]);
        Assert.Contains(bonus, new[] { 50, 60, 70, 80, 90 });
        Click("Get");
        Assert.Equal(100 + bonus, Coin);
        DailyBonusPanel.instance.OpenPanel();
        host.Run(3);
        Assert.Contains("buttons: Box1 Box2 Box3", host.Screen());
        Click("Box1");
        Click("Get");
        Assert.True(Coin > 100 + bonus);
        // After claiming, a restart on the same day shows no daily bonus panel.
        Restart();
        Assert.DoesNotContain("[DailyBonusPanel]", host.Screen());
    }

    [Fact]
    public void LevelSelectShowsChaptersRangesAndLevels()
    {
        PlayerPrefs.SetInt("maxRecordLevelId", 12);
        PlayerPrefs.SetString("curLevelFinishWordsStr", "tea,tea");
        Restart();
        Click("Levels");
        Click("Chapter1");
        Click("Range2");
        string screen = host.Screen();
        Assert.Contains("Chapter1: Chapter 1 1 - 30 12/30\n  Chapter2 (locked): Chapter 2 31 - 60", screen);
        Assert.Contains("Range1: 1 - 10\n  Range2: 11 - 20\n  Range3: 21 - 30", screen);
        // LevelId is 0-based: a saved maxRecordLevelId of 12 unlocks slot 13, which shows its
        // letters, while slot 14 is locked and its click returns false.
        Assert.Contains("Slot3: 13 l a m e\n  Slot4 (locked): 14\n", screen);
        Assert.False(host.Click("Slot4"));
        Click("Slot3");
        Assert.Equal(12, Levels.LevelId);
        // Choosing a level from the list sets LevelId 12 and clears the saved found words; a
        // screen without "[" has no panel open.
        Assert.Equal("", PlayerPrefs.GetString("curLevelFinishWordsStr"));
        Assert.DoesNotContain("[", host.Screen());
    }

    [Fact]
    public void EveryThirdLevelHasACoinWord()
    {
        Play();
        Assert.EndsWith("___(coin)", Line("words: "));
        Swipe("tea");
        host.Run(3);
        // Level 0 ends with a coin word, and finding TEA raises the 100 coins to 110; level 1,
        // reached with W, has no coin word.
        Assert.Equal(110, Coin);
        Key("W");
        Assert.DoesNotContain("(coin)", host.Screen());
    }

    [Fact]
    public void TheShopAsksBillingWhichAnswersUnpaid()
    {
        Play();
        Click("Shop");
        Click("Coins240");
        Assert.Contains("tip: Purchase Failed", host.Screen());
        Assert.Equal(100, Coin);
        Billing.answersPaid = true;
        // The finally resets the static answersPaid, so later tests see unpaid purchases even if
        // an assertion here fails.
        try
        {
            Click("Coins240");
            Assert.Equal(340, Coin);
            Click("Shop");
            Click("NoAds");
        }
        finally
        {
            Billing.answersPaid = false;
        }
        Assert.Contains("ad: banner removed", console.ToString());
        console.GetStringBuilder().Clear();
        // NoAds is saved, so after the log is cleared a restart and Play log no ad line at all.
        Restart();
        Play();
        Assert.DoesNotContain("ad:", console.ToString());
    }

    [Fact]
    public void EscapeOpensTheMainPanelThenTheExitPanel()
    {
        Play();
        Key("Escape");
        Assert.EndsWith("buttons: Play Levels", host.Screen());
        Key("Escape");
        // The first Escape leaves the game for the main panel, the second opens the exit panel. No
        // only closes it; Yes calls Application.Quit, which the stub records in quitRequested.
        Click("No");
        Assert.False(UIMainPanel.instance.exitPanel.activeSelf);
        Key("Escape");
        Click("Yes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MusicDampsInAndClipsPlayByName()
    {
        // Background music starts at volume 0 and is at 1 after Play.
        Assert.Equal(0, SoundManager.instance.bgSource.volume);
        Play();
        Assert.Equal(1, SoundManager.instance.bgSource.volume);
        Swipe("tea");
        Swipe("eat");
        string log = console.ToString();
        Assert.Contains("sound: chapter0", log);
        Assert.Contains("sound: char2", log);
        Assert.Contains("sound: 完成单词", log);
        // TEA and EAT are both words of level 0, so the second swipe finishes it; the
        // level-complete clip is logged only after a further 1.5 seconds.
        Assert.DoesNotContain("sound: 关卡完成", log);
        host.Run(1.5f);
        Assert.Contains("sound: 关卡完成", console.ToString());
    }

    [Fact]
    public void DeveloperKeys()
    {
        Play();
        Key("O");
        Assert.Equal(200, Coin);
        for (int i = 0; i < 3; i++) Key("P");
        // O adds 100 coins (100 to 200) and three presses of P bring them to 0.
        Assert.Equal(0, Coin);
        Key("W");
        Assert.Equal(1, Levels.LevelId);
        Key("S");
        Assert.Equal(0, Levels.LevelId);
        Key("G");
        Assert.Equal(30, Levels.LevelId);
        Key("J");
        // W and S step one level up and down, G goes to level 30 and J to the last one.
        Assert.Equal(Levels.listAllLevelChars.Count - 1, Levels.LevelId);
        Transform row = WordManager.instance.myWords[0].transform;
        float x = row.localPosition.x;
        host.Key("Z");
        host.Run(0.1f);
        Assert.NotEqual(x, row.localPosition.x);
        Key("T");
        Assert.Contains("tip: fuck", host.Screen());
        Key("C");
        // C clears the saved data, so levelId falls back to the default -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("levelId", -1));
    }

    [Fact]
    public void AnUnusableLevelWordIsRecordedAndSkipped()
    {
        Play();
        for (int i = 0; i < 4; i++) Key("W");
        Assert.Equal("arm", Levels.CurWord);
        // Level 4's word jazz cannot be used. It is saved with a leading comma in unusualWordStr
        // and skipped to arm, and after a restart it is gone from listAllLevelChars.
        Assert.Equal(",jazz", PlayerPrefs.GetString("unusualWordStr"));
        Restart();
        Assert.DoesNotContain("jazz", Levels.listAllLevelChars);
        Assert.Equal("arm", Levels.CurWord);
    }

    [Fact]
    public void LevelLettersComeFromTheDictionary()
    {
        GameData data = GameData.instance;
        // The lists are cleared first, so the result rests only on the words added here.
        foreach (var list in data.listGameLetters) list.Clear();
        data.listLetter2.Add("at");
        data.listLetter3.AddRange(new[] { "ate", "eat", "tea", "tan", "ant", "net", "ten" });
        Assert.Equal(new[] { "ate", "tan" }, WordTool.instance.GetAllLevelChars());
    }

    [Fact]
    public void CameraDepthIsSwitchedOnlyFromNone()
    {
        // The scene camera has been switched from None to Depth. A new scene whose camera already
        // has DepthNormals must keep it after one frame.
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        Engine.Reset();
        GameObject go = new GameObject("Camera");
        Camera camera = go.AddComponent<Camera>();
        camera.depthTextureMode = DepthTextureMode.DepthNormals;
        go.AddComponent<EnableCameraDepthInForward>();
        Engine.StartScene();
        Engine.Step(Host.Frame);
        Assert.Equal(DepthTextureMode.DepthNormals, camera.depthTextureMode);
    }
}
