/*
 * Shows how far the hide-words score has got toward GameData's reward limit and pays coins once
 * the limit is reached. Opening the panel slides it in and refreshes the ring, the text and the
 * reward through UpdateUI; the reward button shows only at or above the limit. Claiming flies
 * coins to the menu counter, then adds the reward, subtracts one limit from the score and
 * refreshes both the panel and the menu button's fill.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIHideWordsRewardPanel : MonoBehaviour
{
    public GameObject getRewardBtn;

    public Text txtHideWordRate;
    public Text txtHideWordRreward;
    public Image imgHideWordRate;

    public Image imgHideWordRateOnBtn;

    public GameObject maxFillEffect;

    public int rewordCoin = 0;

    public Text txtHideWordTip;

    public static UIHideWordsRewardPanel instance;

    public Transform transArrow;

    public GameObject maxBtnFillEffect;

    public Sprite sprHideNormal, sprHideMax;


    public Vector3 animStartPos;
    public Vector3 animEndPos;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        gameObject.SetActive(false);
        maxFillEffect.SetActive(false);
        imgHideWordRate.fillAmount = 0;
    }

    void UpdateUI()
    {
        AnimTool.instance.ShowMask(true,transform);

        getRewardBtn.SetActive(GameData.instance.HideWordsScore >= GameData.instance.hideWordsRewardLimit ? true : false);
        // The reward is half the limit plus 10, truncated: a limit of 40 gives 30 coins.
        rewordCoin = (int)(GameData.instance.hideWordsRewardLimit * 0.5f + 10);

        txtHideWordRate.text = GameData.instance.HideWordsScore + "／" + GameData.instance.hideWordsRewardLimit;
        txtHideWordRreward.text = "" +rewordCoin;

        // Casting to float avoids integer division; a score of 30 out of 40 gives 0.75, and 45 out
        // of 40 gives 1.125.
        float tempRate = (float)GameData.instance.HideWordsScore / GameData.instance.hideWordsRewardLimit;
        AnimTool.instance.CircleFill(imgHideWordRate, tempRate, 0.6f, -1, 0,transArrow);
        maxFillEffect.transform.DOComplete();
        maxFillEffect.transform.DOScale(1, 0.5f).OnComplete(
            () => { maxFillEffect.SetActive((tempRate < 1) ? false : true); }
            );

        txtHideWordTip.transform.localScale = (tempRate >= 1) ? Vector3.zero : Vector3.one;
    }

    public void UpdateBtnFill()
    {
        float tempRate = (float)GameData.instance.HideWordsScore / GameData.instance.hideWordsRewardLimit;
        // At or past the limit the button's fill drops to 0, and the max effect and the max sprite
        // show instead.
        imgHideWordRateOnBtn.fillAmount = (tempRate < 1) ? tempRate : 0;
        maxBtnFillEffect.SetActive((tempRate < 1) ? false : true);

        UIMenu.instance.btnHideWords.GetComponent<Image>().sprite =
            (GameData.instance.HideWordsScore >= GameData.instance.hideWordsRewardLimit) ? sprHideMax : sprHideNormal;
    }

    bool isCanGetReward()
    {
        // Also returns false while AnimTool reports a coin animation running, so a tap during one
        // pays nothing.
        return (GameData.instance.HideWordsScore >= GameData.instance.hideWordsRewardLimit && !AnimTool.instance.isCoinAnim);
    }
    public void GetHideWordsReward()
    {
        if (isCanGetReward())
        {
            // The reward is copied at tap time, so the callback pays that amount even if
            // rewordCoin is recomputed before the coins land.
            int lastRewardCoin = rewordCoin;
            AnimTool.instance.CoinCollect(getRewardBtn.transform.position, UIMenu.instance.txtCoin.transform.position + Vector3.right * 8, 5,
                () => {
                    GameData.instance.Coin += lastRewardCoin;
                    GameData.instance.HideWordsScore -= GameData.instance.hideWordsRewardLimit;
                    UpdateUI();
                    UpdateBtnFill();
                }, 10);
            SoundManager.instance.PlayClip("金币飞出", 0);
        }
    }

    public void OpenPanel()
    {
        if (gameObject.activeSelf)
        {
            AnimTool.instance.MoveClose(gameObject, animStartPos,0);
            maxFillEffect.SetActive(false);
            AnimTool.instance.ShowMask(false, null);
        }
        else
        {
            AnimTool.instance.MoveOpen(gameObject, animStartPos, animEndPos, Ease.Flash);
            
            UpdateUI();
        }
    }

}
