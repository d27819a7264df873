using UnityEngine;

public class UIMainPanel : MonoBehaviour
{
    public GameObject exitPanel;

    public static UIMainPanel instance;

    void Awake()
    {
        instance = this;
    }

    public void OpenPanel(bool isAnim)
    {
        if (gameObject.activeSelf)
        {
            if (isAnim)
            {
                AnimTool.instance.ScaleClose(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (isAnim)
            {
                AnimTool.instance.ScaleOpen(gameObject);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }

    public void ShowExitPanel(bool isShow)
    {
        exitPanel.SetActive(isShow);
    }

    public void OnBtnPlay()
    {
        OpenPanel(true);
        LevelManager.instance.ResetCurLevel(LevelManager.instance.LevelId);
    }

    public void OnBtnExitYes()
    {
        Application.Quit();
    }
}
