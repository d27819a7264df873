/*
 * Tracks the pointer over letter texts and forwards enter and exit to GameCtrl. Static fields hold
 * whether the pointer is over a text and which Text was last touched. After an exit, a 0.3-second
 * flag blocks further exit callbacks and skips re-entry callbacks for the same text, so quick
 * jitter over an edge doesn't retrigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TouchItem : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {

    public static bool isOverText = false;


    public static Text curTouchText;

    bool isAnimPlaying;
    public void OnPointerEnter(PointerEventData eventData)
    {
        
        isOverText = true;

        if (isAnimPlaying == true && curTouchText == GetComponentInParent<Text>()) return;

        curTouchText = GetComponentInParent<Text>();
        GameCtrl.instance.OnTouchEnter(curTouchText);

    }

    public void OnPointerExit(PointerEventData eventData)
    {

        isOverText = false;

        if (isAnimPlaying == false)
        {

            GameCtrl.instance.OnTouchExit(curTouchText);

            isAnimPlaying = true;
            Invoke("TextAnimOver", 0.3f);
        }





    }


    void TextAnimOver()
    {
        isAnimPlaying = false;
    }



    void Start()
    {
        curTouchText = GetComponentInParent<Text>();
    }
}
