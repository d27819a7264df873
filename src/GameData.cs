/*
 * Keeps the player's saved progress in PlayerPrefs and loads the word list that levels are built
 * from. Awake restores coins, found hidden words, the hidden-word score and its reward threshold,
 * and Start runs LoadJson2. LoadJson2 sorts each word of length 2 to 8 into a per-length list,
 * collects those lists in listGameLetters and then asks LevelManager to build its levels. Each
 * property setter saves at once and refreshes a UI singleton, so those singletons must exist
 * before any setter runs. Purchase callbacks unlock ad removal or pass coin rewards to a collect
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Filled from the saved comma-separated string, and grows each time HideWordsStr is assigned.
    /// </summary>
    public List<string> listFinishHideWords;

    public List<string> listLetter2 = new List<string>();
    public List<string> listLetter3 = new List<string>();
    public List<string> listLetter4 = new List<string>();
    public List<string> listLetter5 = new List<string>();
    public List<string> listLetter6 = new List<string>();
    public List<string> listLetter7 = new List<string>();
    public List<string> listLetter8 = new List<string>();

    public List<List<string>> listGameLetters = new List<List<string>>();

    int coin;
    int hideWordsScore;
    string hideWordsStr;

    /// <summary>
    /// Starts at 10 and rises by 10 on every decrease of HideWordsScore. The value is kept across
    /// sessions.
    /// </summary>
    public int hideWordsRewardLimit = 10;
    public static GameData instance;

    public int Coin
    {
        get
        {
            return coin;
        }

        set
        {
            // Negative results are clamped to zero. For example, with 50 coins, Coin -= 100 gives
            // -50, which is stored as 0.
            coin = value > 0 ? value : 0;
            PlayerPrefs.SetInt("coin", coin);
            // UIMenu.instance must already be set, because every change refreshes the menu.
            // InitData writes the field directly, so loading doesn't trigger this.
            UIMenu.instance.UpdateUI();
        }
    }

    public int HideWordsScore
    {
        get
        {
            return hideWordsScore;
        }

        set
        {
            // Only a decrease raises the threshold. For example, setting the score from 10 to 0
            // raises the limit from 10 to 20, while an increment leaves the limit unchanged.
            if (value < hideWordsScore)
            {
                hideWordsRewardLimit += 10;
                PlayerPrefs.SetInt("hideWordsRewardLimit", hideWordsRewardLimit);
            }
            hideWordsScore = value;
            PlayerPrefs.SetInt("hideWordsScore", hideWordsScore);
            UIHideWordsRewardPanel.instance.UpdateBtnFill();
        }
    }

    public string HideWordsStr
    {
        get
        {
            return hideWordsStr;
        }

        set
        {
            // Assigning appends rather than replaces. For example, "" then "CAT" gives "CAT", and
            // a later "DOG" gives "CAT,DOG". A word assigned twice is stored and counted twice.
            hideWordsStr += hideWordsStr.Length == 0 ? value : "," + value;
            listFinishHideWords.Add(value);
            PlayerPrefs.SetString("hideWordsStr", hideWordsStr);
            // Increments through the property, so the score is saved and the reward button fill is
            // updated too.
            HideWordsScore++;
        }
    }

    void Awake()
    {
        instance = this;

        // Runs in Awake so the saved values are in place before other components' Start methods
        // read them.
        InitData();
    }

    void Start()
    {
        // The coroutine is started by name; LoadJson2 is the loader used at startup.
        StartCoroutine("LoadJson2");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            // Debug keys: C wipes every saved preference, and O and P change coins through the
            // clamping setter.
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Coin += 100;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            Coin -= 100;
        }
    }

    void InitData()
    {
        coin = PlayerPrefs.GetInt("coin", 100);
        // With no default given, a missing key yields an empty string.
        hideWordsStr = PlayerPrefs.GetString("hideWordsStr");

        // Splitting an empty string gives one empty entry, so with nothing saved the list starts
        // as [""].
        listFinishHideWords = new List<string>(hideWordsStr.Split(','));

        hideWordsScore = PlayerPrefs.GetInt("hideWordsScore", 0);
        hideWordsRewardLimit = PlayerPrefs.GetInt("hideWordsRewardLimit", 10);
    }

    /// <summary>
    /// Reads gameWord.json synchronously with File.ReadAllText and parses it as a Newtonsoft
    /// JArray, then fills the same lists as LoadJson2.
    /// </summary>
    void LoadJson()
    {
        //读取Json配置文件
        string allText = File.ReadAllText(Application.streamingAssetsPath + "/gameWord.json", Encoding.UTF8);
        JArray wordArrays = JArray.Parse(allText);
        int counts = wordArrays.Count;

        counts = wordArrays.Count > counts ? counts : wordArrays.Count;

        //关卡从Json取词
        for (int i = 0; i < counts; i++)
        {
            // Each array entry must be an object with a string "word". Words shorter than 2 or
            // longer than 8 letters go into no list.
            string word = (string)wordArrays[i]["word"];
            if (word.Length == 2)
            {
                listLetter2.Add(word);
            }
            if (word.Length == 3)
            {
                listLetter3.Add(word);
            }
            if (word.Length == 4)
            {
                listLetter4.Add(word);
            }
            if (word.Length == 5)
            {
                listLetter5.Add(word);
            }
            if (word.Length == 6)
            {
                listLetter6.Add(word);
            }
            if (word.Length == 7)
            {
                listLetter7.Add(word);
            }
            if (word.Length == 8)
            {
                listLetter8.Add(word);
            }
        }
        //循环关卡取词
        listGameLetters.Add(listLetter2);
        listGameLetters.Add(listLetter3);
        listGameLetters.Add(listLetter4);
        listGameLetters.Add(listLetter5);
        listGameLetters.Add(listLetter6);
        listGameLetters.Add(listLetter7);
        listGameLetters.Add(listLetter8);
        // By now listGameLetters holds the seven lists in length order, so index n has the words
        // of length n + 2. The lists are appended to and never cleared, so each loader run adds
        // its words again plus seven more entries.
        LevelManager.instance.InitAllLevels();
    }

    IEnumerator LoadJson2()
    {
        // WWW fetches the file as a request, which also works where streaming assets sit inside
        // the packaged app, unlike File.ReadAllText.
        WWW www = new WWW(Application.streamingAssetsPath + "/gameWord.json");
        yield return www;
        // If the request returns no bytes, nothing is filled and InitAllLevels is never called, so
        // no levels get built.
        if (www.isDone && www.bytes.Length > 0)
        {
            string jsonStr = Encoding.UTF8.GetString(www.bytes);
            // Parsed with LitJson here; JsonData supports the same positional and "word" key
            // indexing used below.
            JsonData wordDatas = LitJson.JsonMapper.ToObject(jsonStr);
            int counts = wordDatas.Count;

            counts = wordDatas.Count > counts ? counts : wordDatas.Count;

            //关卡从Json取词
            for (int i = 0; i < counts; i++)
            {
                string word = (string)wordDatas[i]["word"];
                if (word.Length == 2)
                {
                    listLetter2.Add(word);
                }
                if (word.Length == 3)
                {
                    listLetter3.Add(word);
                }
                if (word.Length == 4)
                {
                    listLetter4.Add(word);
                }
                if (word.Length == 5)
                {
                    listLetter5.Add(word);
                }
                if (word.Length == 6)
                {
                    listLetter6.Add(word);
                }
                if (word.Length == 7)
                {
                    listLetter7.Add(word);
                }
                if (word.Length == 8)
                {
                    listLetter8.Add(word);
                }
            }
            //循环关卡取词
            listGameLetters.Add(listLetter2);
            listGameLetters.Add(listLetter3);
            listGameLetters.Add(listLetter4);
            listGameLetters.Add(listLetter5);
            listGameLetters.Add(listLetter6);
            listGameLetters.Add(listLetter7);
            listGameLetters.Add(listLetter8);
            LevelManager.instance.InitAllLevels();
        }
    }

    /// <summary>
    /// Reads the file through WWW like LoadJson2, but parses with Newtonsoft's JArray as LoadJson
    /// does.
    /// </summary>
    IEnumerator LoadJsonTest()
    {
        WWW www = new WWW(Application.streamingAssetsPath + "/gameWord.json");
        yield return www;
        if (www.isDone && www.bytes.Length > 0)
        {
            //读取Json配置文件
            string source = Encoding.UTF8.GetString(www.bytes);
            JArray wordArrays = JArray.Parse(source);
            int counts = wordArrays.Count;

            counts = wordArrays.Count > counts ? counts : wordArrays.Count;

            //关卡从Json取词
            for (int i = 0; i < counts; i++)
            {
                string word = (string)wordArrays[i]["word"];
                if (word.Length == 2)
                {
                    listLetter2.Add(word);
                }
                if (word.Length == 3)
                {
                    listLetter3.Add(word);
                }
                if (word.Length == 4)
                {
                    listLetter4.Add(word);
                }
                if (word.Length == 5)
                {
                    listLetter5.Add(word);
                }
                if (word.Length == 6)
                {
                    listLetter6.Add(word);
                }
                if (word.Length == 7)
                {
                    listLetter7.Add(word);
                }
                if (word.Length == 8)
                {
                    listLetter8.Add(word);
                }
            }
            //循环关卡取词
            listGameLetters.Add(listLetter2);
            listGameLetters.Add(listLetter3);
            listGameLetters.Add(listLetter4);
            listGameLetters.Add(listLetter5);
            listGameLetters.Add(listLetter6);
            listGameLetters.Add(listLetter7);
            listGameLetters.Add(listLetter8);
            LevelManager.instance.InitAllLevels();
        }
    }

    public void PurchaseSucceeded(string id)
    {
        // The shop panel is told first for every id. An id matching no case changes nothing else.
        UIShopPanel.instance.OnPurchaseSucceeded(id);
        switch (id)
        {
            //去除广告
            case "no_ad2_99":
                {
                    // Saves the ad-free flag and removes any banner that is already showing.
                    PlayerPrefs.SetInt("isNoAd", 1);
                    if (ADMOB.Instance().bannerView != null)
                    {
                        ADMOB.Instance().bannerView.Destroy();
                    }
                }
                break;

            case "coin0_99":
                {
                    // The coin amount is added only inside the callback given to CoinCollect, so
                    // the balance changes if and when that callback is invoked. The target is the
                    // coin text shifted 8 units right.
                    AnimTool.instance.CoinCollect(transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 5, () => { Coin += 240; }, 10);
                }
                break;

            case "coin2_99":
                {
                    AnimTool.instance.CoinCollect(transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 6, () => { Coin += 720; }, 10);
                }
                break;

            case "coin4_99":
                {
                    AnimTool.instance.CoinCollect(transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 7, () => { Coin += 1340; }, 10);
                }
                break;

            case "coin9_99":
                {
                    AnimTool.instance.CoinCollect(transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 8, () => { Coin += 2940; }, 10);
                }
                break;

            case "coin19_99":
                {
                    AnimTool.instance.CoinCollect(transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 10, () => { Coin += 6420; }, 10);
                }
                break;
        }
    }
}
