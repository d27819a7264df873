/*
 * Top menu with the coin text and the bonus-word button; UpdateUI copies GameData's Coin into the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour
{
    public Text txtCoin;
    public GameObject hideWordAnimObj;
    public Button btnHideWords;

    public static UIMenu instance;

    void Awake()
    {
        instance = this;
    }

    public void UpdateUI()
    {
        txtCoin.text = GameData.instance.Coin.ToString();
    }
}
