/*
 * Offers a once-per-day pick-a-box coin bonus. Start shows the panel when the stored day differs
 * from today, or in the Windows editor with the test flag set, and hides it otherwise. Each enable
 * resets the boxes. Picking a box rolls an amount, fades the other boxes out and animates the
 * chosen one into a coin. The collect button then flies coins to the menu counter and closes the
 * panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPanel : MonoBehaviour
{
    public bool isTestDailyBonus = false;
    public Button btnGetBonus;

    public static DailyBonusPanel instance;

    public Text txtCoin;

    Transform btnChooseBox;

    public List<Transform> listBoxTrans = new List<Transform>();
    List<Vector3> listStartBoxPos = new List<Vector3>();
    List<Sprite> listStartBoxSprite = new List<Sprite>();

    public Sprite spriteCoin;

    int randCoin = 10;

    public GameObject effectObj1;
    public GameObject effectObj2;


    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        InitBoxes();
    }

    private void Start()
    {
        if (IsTodayFirstLogin()
            || (isTestDailyBonus && Application.platform == RuntimePlatform.WindowsEditor))
        {
            transform.localPosition = Vector3.zero;
            AnimTool.instance.ScaleOpen(gameObject,1);
            // Saving today's day of year makes IsTodayFirstLogin return false for the rest of the
            // day, so outside the test path the panel opens at most once a day.
            PlayerPrefs.SetInt("dayOfYear", System.DateTime.Now.DayOfYear);
        }
        else
        {
            CloseLoopAnim();
            gameObject.SetActive(false);
        }
        
    }

    bool IsTodayFirstLogin()
    {
        // True whenever the stored value differs from today's day of year; with nothing stored the
        // default 0 never matches, since DayOfYear runs from 1 to 366.
        return (PlayerPrefs.GetInt("dayOfYear", 0) == System.DateTime.Now.DayOfYear)
            ? false : true;
    }

    void InitBoxes()
    {
        // Start positions and sprites are captured once, on the first enable. Later enables put the
        // boxes back, shown, after the chosen box has been moved, scaled and given the coin sprite.
        if (listStartBoxPos.Count == 0)
        {
            for (int i = 0; i < listBoxTrans.Count; i++)
            {
                listStartBoxPos.Add(listBoxTrans[i].position);
                listStartBoxSprite.Add(listBoxTrans[i].GetComponent<Image>().sprite);
            }
        }

        for (int i = 0; i < listBoxTrans.Count; i++)
        {
            listBoxTrans[i].gameObject.SetActive(true);
            listBoxTrans[i].position = listStartBoxPos[i];
            listBoxTrans[i].GetComponent<Image>().sprite = listStartBoxSprite[i];
            // Completing the fade at once restores full alpha on the boxes that the previous pick
            // faded to 0.
            listBoxTrans[i].GetComponent<Image>().DOFade(1, 0.1f);
            listBoxTrans[i].GetComponent<Image>().DOComplete();
            listBoxTrans[i].localScale = Vector3.one;
            listBoxTrans[i].GetComponent<Button>().interactable = true;
        }

        txtCoin.text = string.Empty;
        btnGetBonus.gameObject.SetActive(false);
        btnGetBonus.interactable = true;

        effectObj1.SetActive(false);
        effectObj2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBtnOpenBox(Transform btnTrans)
    {
        btnChooseBox = btnTrans;
        // Random.Range with ints excludes the upper bound, so this gives 5 to 9 times 10: 50, 60,
        // 70, 80 or 90 coins.
        randCoin = UnityEngine.Random.Range(5, 10) * 10;
        txtCoin.text = randCoin + " coin";
        txtCoin.DOFade(0, 0.1f);

        for (int i = 0; i < listBoxTrans.Count; i++)
        {
            listBoxTrans[i].GetComponent<Button>().interactable = false;

            if (listBoxTrans[i] != btnTrans)
            {
                // Every closure shares the one for variable, so each callback needs its own copy
                // to hide the right box when its fade ends.
                int tempIndex = i;
                listBoxTrans[i].GetComponent<Image>().DOFade(0, 0.5f).OnComplete(
                    () => {
                        listBoxTrans[tempIndex].gameObject.SetActive(false);
                    }
                    );
            }
        }
        // Stops tweens already running on the chosen box so the scale and move start from a clean
        // state.
        btnTrans.DOKill();
        btnTrans.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack);
        // The callbacks chain in order: move to the centre, shake, then swap to the coin sprite,
        // grow from zero scale, and show the amount and the collect button.
        btnTrans.DOLocalMove(new Vector3(0,-60, 0), 0.5f).OnComplete(
            () => {
                btnTrans.DOShakePosition(1f, 60f, 558, 90).OnComplete(
                    () => {
                        btnTrans.GetComponent<Image>().sprite = spriteCoin;
                        btnTrans.transform.localScale = Vector3.zero;
                        effectObj1.SetActive(true);
                        btnTrans.DOScale(1, 0.8f).OnComplete(
                            () => {
                                effectObj2.SetActive(true);
                            }
                            );
                        txtCoin.DOFade(1, 0.2f);
                        btnGetBonus.gameObject.SetActive(true);
                    }
                    );
            }
            );
    }

    public void OnBtnGetBonus()
    {
        btnGetBonus.interactable = false;
        AnimTool.instance.CoinCollect(btnChooseBox.position, UIMenu.instance.txtCoin.transform.position + Vector3.right*8, 5,
            ()=> {
                // Coins are added only when the collect animation calls back, not at click time.
                GameData.instance.Coin += randCoin;
            }, 10);
        SoundManager.instance.PlayClip("金币飞出", 0);
        // The panel is active here, so OpenPanel takes its close branch.
        OpenPanel();
    }

    public void OpenPanel()
    {
        if (!gameObject.activeSelf)
        {
                 
            AnimTool.instance.ScaleOpen(gameObject, 2);
        }
        else
        {
            AnimTool.instance.ScaleClose(gameObject, 2);
            CloseLoopAnim();
        }
    }

    void CloseLoopAnim()
    {
        for (int i = 0; i < listBoxTrans.Count; i++)
        {
            listBoxTrans[i].DOKill();
        }
    }
}
