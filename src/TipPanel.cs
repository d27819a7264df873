/*
 * Shows two kinds of brief feedback: a random child image of accessParent that pops in and fades
 * out after an optional delay, and a text tip that slides down, waits, then slides back up and
 * hides. Start hides both, and the static instance lets other code trigger them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TipPanel : MonoBehaviour {

    public Transform accessParent;
    Transform[] accessTrans;

    public static TipPanel instance;

    Transform randAccess;

    public RectTransform tipParentRect;
    public Text txtTip;

    public bool isCanShowTip = true;

    private void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        // The array includes accessParent itself at index 0, which is why both the loop and the
        // random pick start at 1.
        accessTrans = accessParent.GetComponentsInChildren<Transform>();
        for (int i = 1; i < accessTrans.Length; i++)
        {
            accessTrans[i].localScale = Vector3.zero;
        }
        tipParentRect.anchoredPosition = new Vector2(0,200);
        tipParentRect.gameObject.SetActive(false);
    }

    public void ShowAccess(float delayTime = 0)
    {
        randAccess.DOComplete();
        randAccess = accessTrans[UnityEngine.Random.Range(1, accessTrans.Length)];
        // Starting the coroutine by name lets this call stop an earlier one that is still waiting,
        // so only the latest request shows.
        StopCoroutine("DelayShowAccess");
        StartCoroutine("DelayShowAccess", delayTime);
    }

    IEnumerator DelayShowAccess(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        randAccess.DOComplete();
        randAccess.GetComponent<Image>().DOFade(1, 0.1f);
        randAccess.localScale = Vector3.one * 0.8f;
        randAccess.DOScale(1, 0.3f).SetDelay(0.1f);
        randAccess.DOScale(1f * 1.2f, 0.5f).SetDelay(0.8f);
        randAccess.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(0.8f);
    }

    public void ShowTip(string tip,float showTime = 1.5f)
    {
        if (!isCanShowTip)
        {
            return;
        }
        tipParentRect.DOComplete();
        tipParentRect.gameObject.SetActive(true);
        // Slides from y 200 to 0 in 0.5 s, then after showTime slides back to 200 and deactivates.
        tipParentRect.DOAnchorPos(new Vector2(0, 0), 0.5f);
        tipParentRect.DOAnchorPos(new Vector2(0, 200), 0.5f).SetDelay(showTime).
            OnComplete(()=> { tipParentRect.gameObject.SetActive(false);});
        txtTip.text = tip;
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            ShowTip("fuck");
        }
    }
}
