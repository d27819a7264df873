/*
 * Start screen whose Play button hides it and restarts the current level. Its exit panel asks
 * before calling Application.Quit. OpenPanel toggles the panel, either at once or through
 * AnimTool's scale open or close.
 */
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
        if (!isAnim)
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
        else if (gameObject.activeSelf)
        {
            AnimTool.instance.ScaleClose(gameObject);
        }
        else
        {
            AnimTool.instance.ScaleOpen(gameObject);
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
