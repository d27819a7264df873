/*
 * Controls one letter tile of a target word: SetChar puts the upper-cased letter in place with its
 * background hidden and text faded out, and the Finish methods reveal it later, FinishChar also
 * dropping the background in from 20 units above.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MyChar: MonoBehaviour {

    public Text txtChar;
    public GameObject bgObj;

    void Awake()
    {
        txtChar = GetComponentInChildren<Text>();
        bgObj = GetComponentInChildren<Image>().gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetChar(char c)
    {
        txtChar.text = c.ToString().ToUpper();
        bgObj.SetActive(false);
        txtChar.DOFade(0, 0.1f);
    }


    public void FinishChar()
    {
        bgObj.SetActive(true);
        Vector3 curPos = bgObj.transform.localPosition;
        bgObj.transform.localPosition += Vector3.up*20f;
        bgObj.transform.DOLocalMove(curPos, 0.25f);
        txtChar.DOFade(1, 0.4f);
    }

    public void FinishCharFast()
    {
        bgObj.SetActive(true);
        txtChar.DOFade(1, 0.4f);
    }
}
