/*
 * Level-complete panel, hidden at Start. Next hides it and either resets to the following level
 * or, after the last index of listAllLevelChars, marks the game complete and opens level choice.
 */
using UnityEngine;

public class UILevelFinishPanel : MonoBehaviour
{
    public static UILevelFinishPanel instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void OpenPanel()
    {
        gameObject.SetActive(true);
    }

    public void OnBtnNext()
    {
        gameObject.SetActive(false);
        if (LevelManager.instance.LevelId < LevelManager.instance.listAllLevelChars.Count - 1)
        {
            LevelManager.instance.ResetCurLevel(LevelManager.instance.LevelId + 1);
        }
        else
        {
            //全部关卡完成
            LevelManager.instance.IsComplete = true;
            UILevelChoosePanel.instance.OpenPanel();
        }
    }
}
