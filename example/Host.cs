// The example host does the engine's part and no more: it builds the scene that the game's scripts
// expect, with the fields set as the editor would set them, runs frames of 1/60 s of game time, turns
// typed commands into a player's input, and prints what the screen shows, read from the UI objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene once in its constructor and keeps the objects it drives and reads. seen
/// collects moments between Screen calls, while panels and blocking set the order in which panels
/// print and which one covers the others.
/// </summary>
public class Host
{
    /// <summary>
    /// Run turns seconds into a whole number of these frames: 3 s gives 180 steps and 3.5 s gives
    /// 210.
    /// </summary>
    public const float Frame = 1 / 60f;

    readonly Transform canvas;
    /// <summary>
    /// The eight wheel slots in creation order. Swipe takes the first match in this order, while
    /// Screen prints them sorted by angle.
    /// </summary>
    readonly Text[] wheel = new Text[8];
    readonly List<Transform> panels = new List<Transform>();
    /// <summary>
    /// Order matters: Cover takes the last active entry as the one on top.
    /// </summary>
    readonly List<Transform> blocking = new List<Transform>();
    /// <summary>
    /// Moments noted by Step, each kept once in first-seen order until Screen prints and clears
    /// them.
    /// </summary>
    readonly List<string> seen = new List<string>();
    readonly LevelManager levelManager;
    readonly GameCtrl gameCtrl;
    readonly SpecialMode specialMode;
    readonly TipPanel tipPanel;
    /// <summary>
    /// The same Text the menu writes coins into, read back by Screen.
    /// </summary>
    readonly Text coins;

    public Host()
    {
        Engine.Reset();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<EnableCameraDepthInForward>();
        Add<GameData>("GameData", null);
        Add<WordTool>("WordTool", null);
        levelManager = Add<LevelManager>("LevelManager", null);
        levelManager.listAllLevelChars = new List<string>();
        levelManager.listAllSimilarWords = new List<string>();
        levelManager.listShowWords = new List<string>();
        levelManager.SetLevelId = 30;
        SoundManager sound = Add<SoundManager>("SoundManager", null);
        sound.bgSource = sound.gameObject.AddComponent<AudioSource>();
        // Background music starts silent; SoundManager.PlayDampEnterBg fades this source up to 1
        // over 2 s.
        sound.bgSource.volume = 0;
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();

        canvas = New("Canvas", null).transform;
        Transform level = New("LevelScreen", canvas).transform;
        levelManager.imgDesk = Add<Image>("Desk", level);
        levelManager.bgCupPlane = Add<Image>("Plate", level).transform;
        levelManager.imgCup = Add<Image>("Cup", levelManager.bgCupPlane);
        GameObject words = New("Words", level);
        words.AddComponent<GridLayoutGroup>();
        words.AddComponent<WordManager>();
        // Each of the MAX_WORD_SHOW_COUNT word rows gets eight character slots, each with a Letter
        // text and a Bg image below it.
        for (int i = 0; i < WordManager.MAX_WORD_SHOW_COUNT; i++)
        {
            MyWord word = Add<MyWord>("Word", New("WordItem" + (i + 1), words.transform).transform);
            for (int j = 0; j < 8; j++)
            {
                MyChar myChar = Add<MyChar>("Char" + (j + 1), word.transform);
                Add<Text>("Letter", myChar.transform);
                Add<Image>("Bg", myChar.transform);
            }
        }
        gameCtrl = Add<GameCtrl>("GameCtrl", level);
        // Each Touch text also carries a TouchItem, which Swipe sends pointer events to.
        gameCtrl.touchItems = New("TouchItems", New("Wheel", level).transform).transform;
        for (int i = 0; i < wheel.Length; i++)
        {
            wheel[i] = Add<Text>("Touch" + (i + 1), gameCtrl.touchItems);
            wheel[i].gameObject.AddComponent<TouchItem>();
        }
        gameCtrl.imgTouchWordBg = Add<Image>("TouchWordBg", New("TouchWordBox", level).transform);
        gameCtrl.txtTouchWord = Add<Text>("TouchWord", gameCtrl.imgTouchWordBg.transform);
        gameCtrl.touchLine = Add<LineRenderer>("TouchLine", level);
        specialMode = Add<SpecialMode>("SpecialMode", level);
        // The coin mark starts under the level screen. SpecialMode moves it under the coin word,
        // and Screen tags whichever word's transform is its parent.
        specialMode.coinMark = Add<Image>("CoinMark", level).transform;

        UIMenu menu = Add<UIMenu>("Menu", canvas);
        coins = menu.txtCoin = Add<Text>("Coins", menu.transform);
        // Buttons reach the game's singletons through lambdas, so each instance field is read when
        // the button is clicked, not while the scene is still being built.
        Btn("Hint", menu.transform, () => WordTool.instance.WordTip());
        Btn("Shuffle", menu.transform, () => WordTool.instance.RandomTouchCharPos());
        // The Bonus button is kept because the bonus panel's fill image and full effect are hung
        // under it further down.
        menu.btnHideWords = Btn("Bonus", menu.transform, () => UIHideWordsRewardPanel.instance.OpenPanel());
        Btn("Shop", menu.transform, () => UIShopPanel.instance.ShowPanel(true));
        menu.hideWordAnimObj = Add<Image>("BonusWordFly", menu.transform).gameObject;
        menu.hideWordAnimObj.SetActive(false);

        UIMainPanel main = Panel<UIMainPanel>("MainPanel");
        Btn("Play", main.transform, () => UIMainPanel.instance.OnBtnPlay());
        Btn("Levels", main.transform, () => UILevelChoosePanel.instance.OpenPanel());
        main.exitPanel = New("ExitPanel", main.transform);
        Add<Text>("Question", main.exitPanel.transform).text = "Quit the game?";
        Btn("Yes", main.exitPanel.transform, () => UIMainPanel.instance.OnBtnExitYes());
        Btn("No", main.exitPanel.transform, () => UIMainPanel.instance.ShowExitPanel(false));
        main.exitPanel.SetActive(false);

        UILevelChoosePanel choose = Panel<UILevelChoosePanel>("LevelChoosePanel");
        Transform chapterList = New("Chapters", choose.transform).transform;
        LevelChapter[] chapters = new LevelChapter[2];
        for (int c = 0; c < chapters.Length; c++)
        {
            LevelChapter chapter = chapters[c] = Add<LevelChapter>("Chapter" + (c + 1), chapterList);
            chapter.gameObject.AddComponent<Button>().onClick.AddListener(chapter.ShowRangeLevel);
            // Chapter c covers level ids c*30 to c*30+29, so the two chapters hold ids 0-29 and
            // 30-59.
            chapter.startLevelId = c * 30;
            chapter.endLevelId = c * 30 + 29;
            chapter.strName = "Chapter " + (c + 1);
            chapter.imgBg = Add<Image>("Bg", chapter.transform);
            chapter.txtChapterName = Add<Text>("Name", chapter.transform);
            chapter.imgIcon = Add<Image>("Icon", chapter.transform);
            chapter.imgFillRate = Add<Image>("Fill", chapter.transform);
            chapter.txtRangeLevel = Add<Text>("Range", chapter.transform);
            chapter.txtFillRate = Add<Text>("FillRate", chapter.transform);
            chapter.sprLockIcon = Art("lock");
            chapter.sprIcon = Art("icon" + (c + 1));
            chapter.sprMaxFillRate = Art("fillFull");
            chapter.sprDesk = Art("desk" + (c + 1));
            chapter.sprCup = Art("cup" + (c + 1));
            chapter.sprCupPlane = Art("plate" + (c + 1));
        }
        choose.rangeLevelPanel = New("Ranges", choose.transform).transform;
        // ShowRangeLevelBtns gives each child a span of ten levels, so three buttons cover a
        // chapter of thirty.
        for (int r = 0; r < 3; r++)
        {
            Transform range = Btn("Range" + (r + 1), choose.rangeLevelPanel, null).transform;
            // range is declared inside the loop body, so each listener captures its own button's
            // transform.
            range.GetComponent<Button>().onClick.AddListener(() => chapters[0].ShowLevels(range));
            Add<Text>("Text", range);
        }
        choose.rangeLevelPanel.gameObject.SetActive(false);
        choose.levelBtnsPanel = New("LevelButtons", choose.transform).transform;
        // Ten slots, one per level of a range; ShowLevels hands slot i the id start + i.
        for (int l = 0; l < 10; l++)
        {
            Button slot = Btn("Slot" + (l + 1), choose.levelBtnsPanel, null);
            LevelBtn levelBtn = slot.gameObject.AddComponent<LevelBtn>();
            slot.onClick.AddListener(levelBtn.GoToLevel);
            // Btn adds the Image before the Button, so this finds the slot's own background.
            levelBtn.imgBg = slot.GetComponent<Image>();
            levelBtn.txtLevelNum = Add<Text>("Number", slot.transform);
            levelBtn.charTrans = New("Letters", slot.transform).transform;
            for (int k = 0; k < 8; k++) Add<Text>("Letter", levelBtn.charTrans);
            levelBtn.sprNormalBg = Art("level");
            levelBtn.sprCurLevelBg = Art("levelCurrent");
            levelBtn.sprUnlockBg = Art("levelLocked");
        }
        choose.levelBtnsPanel.gameObject.SetActive(false);
        // OpenPanel toggles, so with the panel open this button closes it.
        Btn("CloseLevels", choose.transform, () => UILevelChoosePanel.instance.OpenPanel());

        UIHideWordsRewardPanel bonus = Panel<UIHideWordsRewardPanel>("BonusWordsPanel");
        bonus.txtHideWordRate = Add<Text>("Rate", bonus.transform);
        bonus.txtHideWordRreward = Add<Text>("Reward", bonus.transform);
        bonus.imgHideWordRate = Add<Image>("RateFill", bonus.transform);
        bonus.transArrow = New("Arrow", bonus.transform).transform;
        bonus.maxFillEffect = New("FullEffect", bonus.transform);
        bonus.txtHideWordTip = Add<Text>("Tip", bonus.transform);
        bonus.txtHideWordTip.text = "Find bonus words to fill the bar";
        bonus.getRewardBtn = Btn("Get", bonus.transform, () => UIHideWordsRewardPanel.instance.GetHideWordsReward()).gameObject;
        Btn("Close", bonus.transform, () => UIHideWordsRewardPanel.instance.OpenPanel());
        bonus.imgHideWordRateOnBtn = Add<Image>("BonusFill", menu.btnHideWords.transform);
        bonus.maxBtnFillEffect = New("BonusFull", menu.btnHideWords.transform);
        bonus.sprHideNormal = Art("bonus");
        bonus.sprHideMax = Art("bonusFull");
        bonus.animStartPos = Vector3.down * 1500;

        UIShopPanel shop = Panel<UIShopPanel>("ShopPanel");
        // Pairs of button name and product id. productId is a new local on each pass, so each
        // lambda sends its own id.
        string[,] packs = { { "NoAds", "no_ad2_99" }, { "Coins240", "coin0_99" }, { "Coins720", "coin2_99" },
            { "Coins1340", "coin4_99" }, { "Coins2940", "coin9_99" }, { "Coins6420", "coin19_99" } };
        for (int p = 0; p < packs.GetLength(0); p++)
        {
            string productId = packs[p, 1];
            Btn(packs[p, 0], shop.transform, () => UIShopPanel.instance.OnBtnBuy(productId));
        }
        Btn("CloseShop", shop.transform, () => UIShopPanel.instance.ShowPanel(false));

        UILevelFinishPanel finish = Panel<UILevelFinishPanel>("LevelFinishPanel");
        Add<Text>("Title", finish.transform).text = "Level Complete!";
        Btn("Next", finish.transform, () => UILevelFinishPanel.instance.OnBtnNext());

        DailyBonusPanel daily = Panel<DailyBonusPanel>("DailyBonusPanel");
        daily.txtCoin = Add<Text>("BoxCoin", daily.transform);
        for (int b = 0; b < 3; b++)
        {
            Transform box = Btn("Box" + (b + 1), daily.transform, null).transform;
            box.GetComponent<Button>().onClick.AddListener(() => DailyBonusPanel.instance.OnBtnOpenBox(box));
            // Boxes are laid out at x = -200, 0 and 200.
            box.localPosition = Vector3.right * (b - 1) * 200;
            daily.listBoxTrans.Add(box);
        }
        daily.btnGetBonus = Btn("Get", daily.transform, () => DailyBonusPanel.instance.OnBtnGetBonus());
        daily.spriteCoin = Art("coin");
        daily.effectObj1 = New("Effect1", daily.transform);
        daily.effectObj2 = New("Effect2", daily.transform);
        // Added after every panel, so when open it counts as on top of all of them, its parent
        // MainPanel included.
        blocking.Add(main.exitPanel.transform);

        AnimTool anim = Add<AnimTool>("AnimTool", canvas);
        anim.listCoinTrans = Enumerable.Range(1, 10).Select(i => Add<Image>("Coin" + i, anim.transform).transform).ToList();
        anim.mask = Add<Image>("Mask", anim.transform);

        tipPanel = Add<TipPanel>("TipPanel", canvas);
        tipPanel.accessParent = New("Praise", tipPanel.transform).transform;
        // Step notes any of these praise images while Shows holds for it.
        foreach (string praise in new[] { "Good", "Great", "Excellent", "Amazing" }) Add<Image>(praise, tipPanel.accessParent);
        tipPanel.tipParentRect = (RectTransform)New("TipBanner", tipPanel.transform).transform;
        tipPanel.txtTip = Add<Text>("TipText", tipPanel.tipParentRect);

        // Comes only after every field above is assigned, so the scene starts with its references
        // in place.
        Engine.StartScene();
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject New(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new() => New(name, parent).AddComponent<T>();

    /// <summary>
    /// Sprites carry only a name here, which Screen prints for the desk, cup and plate art.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// A null onClick leaves the listener to the caller, as with the range, slot and box buttons,
    /// whose handlers need the button itself.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = New(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Registers the panel twice: panels decides what Screen prints, and blocking decides what
    /// Cover treats as covering.
    /// </summary>
    T Panel<T>(string name) where T : MonoBehaviour, new()
    {
        T panel = Add<T>(name, canvas);
        panels.Add(panel.transform);
        blocking.Add(panel.transform);
        return panel;
    }

    /// <summary>Runs frames for the given game time, noting what shows only for a moment.</summary>
    public void Run(float seconds)
    {
        // The bound is recomputed on each pass. Zero or negative time runs no frame, and 0.01 s
        // rounds up to one.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Step();
    }

    void Step()
    {
        Engine.Step(Frame);
        // Notes the tip text on each frame while the tip banner is active in the hierarchy.
        if (tipPanel.tipParentRect.gameObject.activeInHierarchy) Note("tip: " + tipPanel.txtTip.text);
        foreach (Image praise in tipPanel.accessParent.GetComponentsInChildren<Image>().Where(Shows)) Note("praise: " + praise.gameObject.name);
        // The swiped word's background is compared with each of three colours. Because Note keeps
        // each line once, a word held in one colour over many frames is reported once per Screen.
        foreach (var (colorName, color) in new[] { ("green", MyColor.green), ("yellow", MyColor.yellow), ("red", MyColor.red) })
        {
            if (gameCtrl.txtTouchWord.text != "" && Same(gameCtrl.imgTouchWordBg.color, color)) Note("swiped " + gameCtrl.txtTouchWord.text + ": " + colorName);
        }
    }

    void Note(string moment)
    {
        // A linear search keeps duplicates out and leaves moments in the order first seen.
        if (!seen.Contains(moment)) seen.Add(moment);
    }

    /// <summary>
    /// Sums the absolute RGB differences and ignores alpha: (1, 0, 0) against (0.995, 0.003, 0)
    /// sums to 0.008, so they match.
    /// </summary>
    static bool Same(Color a, Color b) => Math.Abs(a.r - b.r) + Math.Abs(a.g - b.g) + Math.Abs(a.b - b.b) < 0.01f;

    /// <summary>Shown: active, not faded out and not scaled away.</summary>
    static bool Shows(Component c)
    {
        // Only a Graphic has a colour; one with alpha under 0.5 counts as faded out.
        if (!c.gameObject.activeInHierarchy || c is Graphic g && g.color.a < 0.5f) return false;
        // Any transform on the chain up to the root with x scale under 0.01 hides it; this covers
        // panels scaled open or closed and marks grown from zero. y and z are not checked.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            if (t.localScale.x < 0.01f) return false;
        }
        return true;
    }

    /// <summary>The pointer enters each wheel letter in turn, then the mouse button is released.
    /// A letter that is left only as the one before the last goes back over it.</summary>
    public void Swipe(string letters)
    {
        // An open panel on top blocks the wheel, so the whole swipe is refused before any input is
        // sent.
        Transform cover = Cover();
        if (cover != null)
        {
            Console.WriteLine(cover.gameObject.name + " covers the wheel");
            return;
        }
        List<Text> path = new List<Text>();
        foreach (char letter in letters.ToUpperInvariant())
        {
            string s = letter.ToString();
            // Takes the first active wheel letter not yet on the path. Failing that, a letter
            // equal to the one before the last counts as going back: with path C, A and no second
            // C on the wheel, typing C picks the first C again.
            Text text = wheel.FirstOrDefault(t => t.gameObject.activeInHierarchy && t.text == s && !path.Contains(t))
                ?? (path.Count > 1 && path[path.Count - 2].text == s ? path[path.Count - 2] : null);
            if (text == null)
            {
                Console.WriteLine("no letter " + s + " on the wheel");
                // A letter that cannot be found is skipped and the rest of the swipe goes on.
                continue;
            }
            // Going back drops the last letter, so in that example the path becomes C alone,
            // though the pointer still enters C again.
            if (path.Contains(text)) path.RemoveAt(path.Count - 1);
            else path.Add(text);
            TouchItem item = text.GetComponent<TouchItem>();
            // The pointer moves to the letter before entering it, and each enter and each exit
            // gets its own frame.
            Input.mousePosition = text.transform.position;
            item.OnPointerEnter(new PointerEventData());
            Step();
            item.OnPointerExit(new PointerEventData());
            Step();
        }
        // Releasing the button on one more frame ends the swipe.
        Input.mouseUp = true;
        Step();
    }

    /// <summary>The open panel on top, which covers what is under it, as the engine's raycasts would.</summary>
    Transform Cover() => blocking.LastOrDefault(p => p.gameObject.activeInHierarchy);

    IEnumerable<Button> Clickable()
    {
        // With no covering panel, every button under the canvas counts.
        Transform top = Cover() ?? canvas;
        return top.GetComponentsInChildren<Button>().Where(b => b.interactable && Shows(b));
    }

    public bool Click(string name)
    {
        // Matches by name in hierarchy order. Names repeat across panels, such as Get in the bonus
        // and daily panels, so the limit to the top panel decides which one is found.
        Button button = Clickable().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null)
        {
            Console.WriteLine("no button " + name + " to click");
            return false;
        }
        // Runs the listeners directly and then a single frame; the rest of the time comes from the
        // Run that Main calls after each command.
        button.onClick.Invoke();
        Step();
        return true;
    }

    public bool Key(string name)
    {
        // Names parse without regard to case, and a numeric string also parses, even to a value
        // with no name; None is refused.
        if (!Enum.TryParse(name, true, out KeyCode key) || key == KeyCode.None)
        {
            Console.WriteLine("no key " + name);
            return false;
        }
        Input.keyDown = key;
        Step();
        return true;
    }

    /// <summary>What the screen shows, read from the UI objects; then what showed for a moment since the last call.</summary>
    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        // LevelId counts from 0, so id 29 prints as level 30; an unset sprite prints as blank
        // through ?.
        s.AppendLine($"level {levelManager.LevelId + 1} | coins {coins.text} | bonus {GameData.instance.HideWordsScore}/{GameData.instance.hideWordsRewardLimit}"
            + $" | art {levelManager.imgDesk.sprite?.name} {levelManager.imgCup.sprite?.name} {levelManager.bgCupPlane.GetComponent<Image>().sprite?.name}");
        // Each active word is spelled from its active, non-empty letters, with a letter of alpha
        // 0.5 or less shown as _, as in C_T. A word gets (coin) when the active coin mark hangs
        // directly under it.
        IEnumerable<string> shownWords = WordManager.instance.myWords.Where(w => w.gameObject.activeInHierarchy).Select(w =>
            string.Concat(w.charScripts.Where(c => c.gameObject.activeInHierarchy && c.txtChar.text != "")
                .Select(c => c.txtChar.color.a > 0.5f ? c.txtChar.text : "_"))
            + (specialMode.coinMark.gameObject.activeInHierarchy && specialMode.coinMark.parent == w.transform ? "(coin)" : ""));
        // Words that spell nothing are left out.
        s.AppendLine("words: " + string.Join("  ", shownWords.Where(w => w != "")));
        // Letters are ordered by angle about the point (0, -290) in local coordinates, turned so
        // that straight above is 0. The order runs counterclockwise: above 0, left 90, below 180,
        // right 270.
        s.AppendLine("wheel: " + string.Join(" ", wheel.Where(t => t.gameObject.activeInHierarchy && t.text != "")
            .OrderBy(t => (Math.Atan2(t.transform.localPosition.y + 290, t.transform.localPosition.x) * 180 / Math.PI + 270) % 360)
            .Select(t => t.text)));
        foreach (string moment in seen) s.AppendLine(moment);
        seen.Clear();
        foreach (Transform panel in panels.Where(p => p.gameObject.activeInHierarchy))
        {
            s.AppendLine("[" + panel.gameObject.name + "]");
            // Texts are grouped by the nearest Button above them, in first-seen order. Texts under
            // no button print with no label, and a non-interactable button is marked locked.
            foreach (var group in panel.GetComponentsInChildren<Text>().Where(t => t.text != "" && Shows(t))
                .GroupBy(t => t.GetComponentInParent<Button>()))
            {
                string label = group.Key == null ? "" : group.Key.gameObject.name + (group.Key.interactable ? ": " : " (locked): ");
                s.AppendLine("  " + label + string.Join(" ", group.Select(t => t.text)));
            }
        }
        s.Append("buttons: " + string.Join(" ", Clickable().Select(b => b.gameObject.name)));
        return s.ToString();
    }

    public static void Main()
    {
        PlayerPrefs.path = "playerprefs.txt";
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Host host = new Host();
        // Three seconds run before the first screen.
        host.Run(3);
        Console.WriteLine(host.Screen());
        string line;
        // The loop ends once Application.quitRequested is set or input runs out.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits once, at the first space, so the argument may itself contain spaces.
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            // Every command but wait is followed by 3.5 s of frames. A wait whose number fails to
            // parse sets seconds to 0, so it runs no frames but still prints the screen.
            float seconds = 3.5f;
            Console.WriteLine("> " + line.Trim());
            switch (parts[0])
            {
                case "swipe": host.Swipe(arg); break;
                case "click": host.Click(arg); break;
                case "key": host.Key(arg); break;
                case "wait": float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds); break;
                case "quit": return;
                default:
                    Console.WriteLine("commands: swipe LETTERS | click NAME | key NAME | wait SECONDS | quit");
                    // Unknown commands print the list and skip both running and printing.
                    continue;
            }
            host.Run(seconds);
            Console.WriteLine(host.Screen());
        }
    }
}
