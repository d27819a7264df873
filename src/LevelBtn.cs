/*
 * Renders one button of a level grid and starts the chosen level when clicked. ShowLevel hides the
 * button for ids past the end of LevelManager's level list, shows a locked, non-interactable state
 * for levels beyond the highest recorded one, and otherwise places the level's letters in a circle
 * and gives the current level its own background. GoToLevel uses the id stored by ShowLevel, so
 * ShowLevel must run before a click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelBtn : MonoBehaviour
{

    public Sprite sprNormalBg;
    public Sprite sprCurLevelBg;
    public Sprite sprUnlockBg;

    public Image imgBg;
    public Text txtLevelNum;

    public Transform charTrans;

    Text[] chars;
    Button btnLevel;

    int levelId;


    void Awake()
    {
        btnLevel = GetComponent<Button>();
        // Letter slots are cached once; ShowLevel fills the first word.Length of them and hides
        // the rest.
        chars = charTrans.GetComponentsInChildren<Text>();
    }


    public void ShowLevel(int levelId)
    {

        if (levelId > LevelManager.instance.listAllLevelChars.Count - 1)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        txtLevelNum.text = (levelId + 1) + string.Empty;

        this.levelId = levelId;


        if (levelId <= LevelManager.instance.MaxRecordLevelId)
        {
            charTrans.gameObject.SetActive(true);

            string word = LevelManager.instance.listAllLevelChars[levelId];
            if (levelId == LevelManager.instance.LevelId)
            {
                imgBg.sprite = sprCurLevelBg;
            }
            else
            {
                imgBg.sprite = sprNormalBg;
            }
            // Letters spread evenly counterclockwise round a 38-unit circle from the top; with 4
            // letters deltaAngle is 90, giving (0,38), (-38,0), (0,-38), (38,0).
            float deltaAngle = 360f / word.Length;
            float distance = 38;
            for (int i = 0; i < chars.Length; i++)
            {
                if (i < word.Length)
                {
                    chars[i].gameObject.SetActive(true);
                    chars[i].text = word[i].ToString();
                    chars[i].transform.localPosition = new Vector3(distance * Mathf.Cos((90 + i * deltaAngle) * Mathf.Deg2Rad), distance * Mathf.Sin((90+i * deltaAngle) * Mathf.Deg2Rad), 0);
                }
                else
                {
                    chars[i].gameObject.SetActive(false);
                }
            }

            btnLevel.interactable = true;


        }
        else
        {
            imgBg.sprite = sprUnlockBg;
            btnLevel.interactable = false;
            charTrans.gameObject.SetActive(false);
        }
    }

 
    public void GoToLevel()
    {

        UILevelChoosePanel.instance.CloseLevelBtns();
        UILevelChoosePanel.instance.CloseRangeLevelPanel();
        UILevelChoosePanel.instance.OpenPanel();

        if (UIMainPanel.instance.isActiveAndEnabled)
        {
            UIMainPanel.instance.OpenPanel(true);
        }

        // The string saved under this key is cleared only when switching to a different level;
        // replaying the current one keeps it.
        if (levelId != LevelManager.instance.LevelId)
        {
            PlayerPrefs.SetString("curLevelFinishWordsStr", string.Empty);
        }
        LevelManager.instance.ResetCurLevel(levelId);
    }

}
