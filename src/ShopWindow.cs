/*
 * Store window that, each time it is shown, swaps the item grid for a querying message and asks
 * Ego.GetQueryProducts about productIds. On success the results fill the ShopItem rows in order;
 * on failure the message changes to the failure text. Each row's buy button reaches BuyProduct
 * through SendMessageUpwards, which passes both product ids to FenvebexHelper.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShopWindow : EgoWindow 
{
    public UIGrid grid;
    public ShopItem[] shopItems;
    public string[] productIds;

    public GameObject itemContent;
    public GameObject descContent;
    public SceneLabel descLabel;

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        StartQueryProducts();
    }

    void StartQueryProducts()
    {
        ShowItems(false);
        ChangeDescMsg(DialogId.isQueryingProductMsg);
        Ego.GetQueryProducts(productIds, QueryProductSuccess, QueryProductFail);
    }

    /// <summary>
    /// Adds a non-empty id only once, so pidList holds no duplicates.
    /// </summary>
    void AddToList(string fenvebexPid,ref List<string> pidList)
    {
        if (!string.IsNullOrEmpty(fenvebexPid) && !pidList.Contains(fenvebexPid))
        {
            pidList.Add(fenvebexPid);
        }
    }

    void QueryProductSuccess(List<ShopItemData> datas)
    {
        // Results that arrive after the window has closed are ignored.
        if (!IsOpened)
        {
            return;
        }
        ShowItems(true);
        UpdateShopItems(datas);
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

    void ChangeDescMsg(DialogId dialogId)
    {
        descLabel.ChangeDialog(dialogId);
    }

    void UpdateShopItems(List<ShopItemData> datas)
    {
        // With 5 rows and 3 results, rows 0–2 are filled and shown and rows 3–4 are hidden; with 7
        // results, only the first 5 are shown.
        int searchMinLength = datas.Count;
        searchMinLength = Mathf.Min(shopItems.Length, searchMinLength);
        for (int i = 0; i < searchMinLength; i++)
        {
            var data = datas[i];
            var pid = data.productId;
            var formatPrice = data.formatPrice;
            var item = shopItems[i];
            item.gameObject.SetActive(true);
            item.UpdateProperty(data);
        }
        for (int i = searchMinLength; i < shopItems.Length; i++)
        {
            var item = shopItems[i];
            item.gameObject.SetActive(false);
        }
        // Makes the grid arrange its rows again after some were hidden.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Private but still reachable, because ShopItem.ClickBuyBtn calls it by name through
    /// SendMessageUpwards.
    /// </summary>
    void BuyProduct(ShopItem shopItem)
    {
        FenvebexHelper.BuyProduct(shopItem.ProductId, shopItem.FenvebexProductId);
    }

    /// <summary>
    /// productId keys the local product config, fenvebexProductId is passed along when buying, and
    /// formatPrice is the store's display price and may be empty.
    /// </summary>
    public struct ShopItemData
    {
        public string productId;
        public string formatPrice;
        public string fenvebexProductId;
    }
}
