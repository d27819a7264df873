/*
 * Shop panel, hidden at Start. OnBtnBuy hands the product id and GameData's success handler to
 * Billing and shows a tip when Buy returns false. OnPurchaseSucceeded closes the panel.
 */
using UnityEngine;

public class UIShopPanel : MonoBehaviour
{
    public static UIShopPanel instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ShowPanel(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void OnBtnBuy(string productId)
    {
        if (!Billing.Buy(productId, GameData.instance.PurchaseSucceeded))
        {
            TipPanel.instance.ShowTip("Purchase Failed");
        }
    }

    public void OnPurchaseSucceeded(string productId)
    {
        ShowPanel(false);
    }
}
