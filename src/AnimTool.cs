/*
 * Provides shared UI animations built on DOTween tweens and one coroutine. It slides and scales
 * panels in and out, fills a radial Image with an optional rotating arrow, flies pooled coin
 * transforms to a target, and fades a dimming mask under a chosen parent. Awake publishes the
 * scene instance through the static field so other scripts can call it. The close animations
 * restore the object's position or scale before deactivating it. Coin and mask state live on the
 * component and are shared by all calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class AnimTool : MonoBehaviour
{
    public static AnimTool instance;

    /// <summary>
    /// Pool of coin objects reused by CoinCollect; its count caps how many coins one call can fly.
    /// </summary>
    public List<Transform> listCoinTrans;
    /// <summary>
    /// True while a coin flight runs; CoinCollect ignores new calls until the flag is cleared.
    /// </summary>
    public bool isCoinAnim;
    public Image mask;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < listCoinTrans.Count; i++)
        {
            listCoinTrans[i].gameObject.SetActive(false);
        }
        mask.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void MoveOpen(GameObject obj, Vector3 startLocalPos, Vector3 endLocalPos, Ease ease = Ease.Flash, TweenCallback call = null)
    {
        obj.SetActive(true);
        obj.transform.localPosition = startLocalPos;
        obj.transform.DOLocalMove(endLocalPos, 0.3f).SetEase(ease).OnComplete(() =>
        {
            if (call != null)
                call();
        });
    }
    public void MoveWorldOpen(GameObject obj, Vector3 startWorldPos, Vector3 endWorldPos, Ease ease = Ease.OutBack, TweenCallback call = null)
    {
        obj.SetActive(true);
        obj.transform.position = startWorldPos;
        obj.transform.DOMove(endWorldPos, 1).SetEase(ease).SetDelay(0.5f).OnComplete(() =>
        {
            if (call != null)
                call();
        });
    }

    public void MoveClose(GameObject obj, Vector3 endLocalPos, float delayTime = 0)
    {
        // Remember the resting position so the hidden object keeps it after sliding away.
        Vector3 curLocalPos = obj.transform.localPosition;
        obj.transform.DOLocalMove(endLocalPos, 0.3f).SetEase(Ease.Flash).SetDelay(delayTime).OnComplete(() =>
             {
                 obj.transform.localPosition = curLocalPos;
                 obj.SetActive(false);
             });
    }


    public void ScaleOpen(GameObject obj, float delayTime = 0)
    {

        obj.SetActive(true);
        // With no delay the pop starts at 0.8 scale so it shows at once; with a delay it starts at
        // zero so nothing is visible while it waits.
        obj.transform.localScale = delayTime == 0 ? Vector3.one * 0.8f : Vector3.zero;
        obj.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime);

    }

    public void ScaleClose(GameObject obj, float delayTime = 0)
    {
        obj.transform.DOScale(Vector3.one * 0.2f, 0.3f).SetEase(Ease.InBack).SetDelay(delayTime).OnComplete(() =>
             {
                 // Reset to full scale after hiding so a later plain activation is not left
                 // shrunk.
                 obj.transform.localScale = Vector3.one;
                 obj.SetActive(false);
             });
    }


    public void CircleFill(Image img, float endValue, float time = 0.6f, float startValue = -1, float delayTime = 0, Transform transArrow = null)
    {
        StartCoroutine(DoCircleFill(img, endValue, time, startValue, delayTime, transArrow));
    }

    IEnumerator DoCircleFill(Image img, float endValue, float time = 0.6f, float startValue = -1, float delayTime = 0, Transform transArrow = null)
    {
        // -1 means continue from the current fill amount.
        if (startValue != -1)
        {
            img.fillAmount = startValue;

        }
        // Seconds become a step count at 60 steps per second; e.g. 0.6 s from 0 to 0.9 gives 36
        // steps of 0.025 each.
        time *= 60;
        float delta = (endValue - img.fillAmount) / time;
        // The arrow turns clockwise (negative z), 360 degrees for a full fill, spread over the
        // same steps.
        float deltaArrow = -(endValue - img.fillAmount) * 360 / time;
        // If the arrow already points within 1 degree of the end angle, it is dropped, so it
        // neither shows nor turns.
        if (transArrow != null && Mathf.Abs(transArrow.eulerAngles.z - (-endValue * 360 + 360)) < 1)
        {
            transArrow = null;
        }
        if (transArrow != null)
        {
            transArrow.gameObject.SetActive(true);
            transArrow.eulerAngles = new Vector3(0, 0, -img.fillAmount * 360);
        }
        yield return new WaitForSeconds(delayTime);
        // One step per physics tick, so the real duration follows Time.fixedDeltaTime rather than
        // the 60-per-second figure.
        for (int i = 0; i < time; i++)
        {
            yield return new WaitForFixedUpdate();

            img.fillAmount += delta;
            if (transArrow != null)
            {
                transArrow.eulerAngles += new Vector3(0, 0, deltaArrow);
            }


        }
        // Snap to the exact target to remove accumulated float error.
        img.fillAmount = endValue;
        if (transArrow != null)
        {
            // Hide the arrow once it ends within 2 degrees of zero.
            if (Mathf.Abs(transArrow.eulerAngles.z) < 2)
            {
                transArrow.gameObject.SetActive(false);
            }
        }
    }

    public void CoinCollect(Vector3 startPos, Vector3 endPos, int coinCount = 5, TweenCallback call = null, int randDis = 10)
    {
        if (isCoinAnim)
            return;
        isCoinAnim = true;
        // Clamp to the pool size; e.g. asking for 8 coins with 5 pooled flies 5.
        coinCount = coinCount < listCoinTrans.Count ? coinCount : listCoinTrans.Count;
        for (int i = 0; i < coinCount; i++)
        {
            listCoinTrans[i].gameObject.SetActive(true);
            // Both ends are pinned to z = 100 so every coin flies in one depth plane.
            startPos = new Vector3(startPos.x, startPos.y, 100);
            endPos = new Vector3(endPos.x, endPos.y, 100);

            // Scatter each coin within randDis units of the start; the int Random.Range excludes
            // its upper bound.
            listCoinTrans[i].position = startPos + new Vector3(Random.Range(-randDis, randDis), Random.Range(-randDis, randDis));
            int curIndex = i;
            float delay = Random.Range(0.1f, 0.8f);
            listCoinTrans[i].transform.DOShakeScale(delay, 0.8f);
            // X and Y tween separately with different durations and delays, giving curved,
            // staggered paths.
            listCoinTrans[i].DOMoveX(endPos.x, Random.Range(1.3f, 1.5f)).SetDelay(delay + Random.Range(-0.3f, 0)).SetEase(Ease.InFlash);
            listCoinTrans[i].DOMoveY(endPos.y, 1.3f).SetDelay(delay).SetEase(Ease.InFlash).OnComplete(() =>
            {
                listCoinTrans[curIndex].gameObject.SetActive(false);
                // The callback and flag reset hang on the last coin index, not on whichever coin
                // lands last.
                if (curIndex == coinCount - 1)
                {
                    if (call != null)
                        call();
                    isCoinAnim = false;
                }
            });
        }
    }

    public void ShowMask(bool isTrue, Transform parent = null)
    {
        if (isTrue)
        {
            mask.gameObject.SetActive(true);
            if (!parent)
            {
                parent = transform;
            }
            // Reparent and move to the first sibling slot so the mask draws behind the parent's
            // other children.
            mask.transform.parent = parent;
            mask.transform.SetSiblingIndex(0);
            mask.transform.localPosition = Vector3.zero;
            // Complete any tween still running on the mask before starting the fade-in.
            mask.DOComplete();
            mask.DOFade(0.8f, 0.2f);
        }
        else
        {
            // Fade out, then return the mask to this object and hide it.
            mask.DOFade(0, 0.2f).OnComplete(() =>
           {
               mask.transform.parent = transform;
               mask.gameObject.SetActive(false);
           });
        }
    }
}
