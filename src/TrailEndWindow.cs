/*
 * Trial-end prompt that, each time it is shown, hides the price area behind a querying message and
 * then fills in the unlock price, either from a remote query through FenvebexHelper or from a
 * fixed local price. Query callbacks are ignored once the window has closed, and an empty result
 * counts as a failure. Confirm starts the unlock and cancel closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailEndWindow : EgoWindow 
{
    public SceneLabel contentLabel;
    public GameObject itemContent;
    public GameObject descContent;
    public SceneLabel descLabel;
    public Color priceColor = Color.red;

    Color contentColor = Color.blue;

    protected override void OnAwake()
    {
        base.OnAwake();
        // The label's inspector color is kept as the body color for the markup. The label itself
        // is set to white, so the colors come from the tags written in ChangeUnlockContent.
        contentColor = contentLabel.label.color;
        contentLabel.label.color = Color.white;
    }

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        StartQueryProducts();
    }

    void StartQueryProducts()
    {
        ShowItems(false);
        ChangeDescMsg(DialogId.isQueryingProductMsg);
        if (FenvebexHelper.IsNeedQueryUnlockAppProduct())
        {
            FenvebexHelper.StartQueryUnlockProduct(QueryProductSuccess, QueryProductFail);
        }
        else
        {
            ShowLocalItems();
        }
    }

    void ShowLocalItems()
    {
        ShowItems(true);
        ChangeUnlockContent(12 + "元");
    }

    void QueryProductSuccess(List<ShopWindow.ShopItemData> datas)
    {
        // The query can finish after the window has closed; its result is then dropped.
        if (!IsOpened)
        {
            return;
        }
		if (datas.Count>0)
        {
            ShowItems(true);
            ShopWindow.ShopItemData data;
            // Only the first returned product's price is shown.
            data = datas[0];
            ChangeUnlockContent(data.formatPrice);
        }
        else
        {
            Debug.Log("未查询到有效商品ID！");
            QueryProductFail();
        }
    }

    void QueryProductFail()
    {
        if (!IsOpened)
        {
            return;
        }
        ChangeDescMsg(DialogId.queryProductFailMsg);
    }

    void ShowItems(bool show)
    {
        itemContent.SetActive(show);
        descContent.SetActive(!show);
    }

    public void ClickConfirmBtn()
    {
        FenvebexHelper.UnlockApp();
    }

    void ChangeDescMsg(DialogId dialogId)
    {
        descLabel.ChangeDialog(dialogId);
    }

    void ChangeUnlockContent(string price)
    {
        // The dialog text must hold a {0} placeholder. With price "6", the placeholder becomes
        // [priceHex] 6 [-], and the whole text is wrapped in [bodyHex]…[-], so only the price
        // takes priceColor.
        string content = ConfigManager.GetDialogText(DialogId.trialAlert_trail);
        string cHex = EgoTool.ColorToHex(priceColor);
        string wHex = EgoTool.ColorToHex(contentColor);
        string priceText = "[{0}]{1}[-]";
        priceText = string.Format(priceText, cHex, (" " + price + " "));

        content = string.Format(content, priceText);

        string contentText = "[{0}]{1}[-]";
        contentText = string.Format(contentText, wHex, content);
        contentLabel.ChangeText(contentText);
    }

    public void ClickCancelBtn()
    {
        CloseScreen();
    }
}
