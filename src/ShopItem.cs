/*
 * Fills one shop row from a ShopItemData, taking the coin count and tag from the product config.
 * The buy button sends BuyProduct up the hierarchy with this item, where ShopWindow handles it.
 */
using UnityEngine;

public class ShopItem : BaseObject
{
    public UILabel countLabel;
    public UILabel priceLabel;
    public GameObject tagObj;

    private int coinCount;
    private ShopWindow.ShopItemData itemData;

    public void UpdateProperty(ShopWindow.ShopItemData data)
    {
        this.itemData = data;
        var formatPrice = data.formatPrice;
        var pid = itemData.productId;
        var product = ConfigManager.GetProductConfig(pid);
        // Products whose config is not inited leave the row's labels and coinCount as they were.
        if (product.inited)
        {
            coinCount = product.count;
            tagObj.gameObject.SetActive(product.tagType != TagType.none);
            countLabel.text = "X" + product.count;
            // The store's formatted price wins; if it is empty, the config price gets a currency
            // suffix, e.g. price 6 gives "6元".
            UpdatePrice(string.IsNullOrEmpty(formatPrice) ? product.price + "元" : formatPrice);
        }
    }

    void UpdatePrice(string price)
    {
        priceLabel.text = price + "";
    }

    public void ClickBuyBtn()
    {
        // DontRequireReceiver avoids an error when no ancestor has a BuyProduct method.
        SendMessageUpwards("BuyProduct", this, SendMessageOptions.DontRequireReceiver);
    }

    public string ProductId
    {
        get
        {
            return itemData.productId;
        }
    }

    public string FenvebexProductId
    {
        get
        {
            return itemData.fenvebexProductId;
        }
    }

    public int CoinCount
    {
        get
        {
            return coinCount;
        }
    }
}
