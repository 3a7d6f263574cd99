/*
 * Static hub that other modules reach through events and helpers. UI corner visibility and the
 * three capture stages are raised as events for subscribers such as ObjectControl, which hides the
 * UI, grabs the screen and then calls CaptureEnd. Shop products are either queried through
 * FenvebexHelper or built locally from product config, and each list is built once and cached for
 * later calls. Purchases and coin grants update UserData and show a formatted message, and random
 * game indices are drawn with the user's stored seed.
 */
using System;
using System.Collections.Generic;
using LLH.Inde.SDK.Android;
using UnityEngine;

/// <summary>
/// Ego，各种方法、工具、功能的静态类,特殊功能游戏使用
/// </summary>
public static class Ego
{
    #region UI
    //显示右上角UI
    public static void ShowTopRight(bool show)
    {
        // The one-argument forms default useEffect to true.
        ShowTopRight(show, true);
    }
    //是否显示右上角UI
    public static void ShowTopRight(bool show, bool useEffect)
    {
        // With no subscriber the call does nothing.
        if (On_ShowTopRightHandle != null)
        {
            On_ShowTopRightHandle(show, useEffect);
        }
    }
    //显示左上角UI
    public static void ShowTopLeft(bool show)
    {
        ShowTopLeft(show, true);
    }
    //是否显示左上角UI
    public static void ShowTopLeft(bool show, bool useEffect)
    {
        if (On_ShowTopLeftHandle != null)
        {
            On_ShowTopLeftHandle(show, useEffect);
        }
    }
    //显示右下角UI
    public static void ShowBottomRight(bool show)
    {
        ShowBottomRight(show, true);
    }
    //是否显示右下角UI
    public static void ShowBottomRight(bool show, bool useEffect)
    {
        if (On_ShowBottomRightHandle != null)
        {
            On_ShowBottomRightHandle(show, useEffect);
        }
    }

    public delegate void ChangeUIHandle(bool show, bool useEffect);
    public static event ChangeUIHandle On_ShowTopRightHandle;
    public static event ChangeUIHandle On_ShowBottomRightHandle;
    public static event ChangeUIHandle On_ShowTopLeftHandle;
    #endregion

    #region Capture
    public static void CaptureScreen()
    {
        // Start subscribers run before capture subscribers, so the UI can be hidden before the
        // screenshot is taken.
        if (On_OnCaptureStartHandle != null)
        {
            On_OnCaptureStartHandle();
        }
        if (On_OnCaptureHandle != null)
        {
            On_OnCaptureHandle();
        }
    }

    public static void CaptureEnd()
    {
        if (On_OnCaptureEndHandle != null)
        {
            On_OnCaptureEndHandle();
        }
    }

    public delegate void OnCaptureHandle();
    public static event OnCaptureHandle On_OnCaptureStartHandle;
    public static event OnCaptureHandle On_OnCaptureHandle;
    public static event OnCaptureHandle On_OnCaptureEndHandle;
    #endregion

    #region 商店

    /// <summary>
    /// Both caches are filled on the first call of their path and reused afterwards, whatever
    /// product ids later calls pass.
    /// </summary>
    private static List<ShopWindow.ShopItemData> cacheShopDatas = null;
    private static List<string> fenvebexPIds = null;
    public static void GetQueryProducts(string[] productIds, Action<List<ShopWindow.ShopItemData>> successHandle, Action failHandle)
    {
        // The failure handler is used only on the query path; the local path reports success
        // whenever a success handler is given.
        if (FenvebexHelper.IsNeedQueryProduct())
        {
            //从Lilith创建对应的商品
            StartQueryProducts(productIds, successHandle, failHandle);
        }
        else
        {
            //直接使用默认商品
            SetLocalProducts(productIds, successHandle);
        }
    }

    /// <summary>
    /// 开始通过Lilith生成商品
    /// </summary>
    private static void StartQueryProducts(string[] productIds, Action<List<ShopWindow.ShopItemData>> successHandle, Action failHandle)
    {
        // Each product contributes up to four platform ids, skipping empty ones and duplicates,
        // and products whose config is not inited add nothing. For example, two products that
        // share one Android id and have no other ids yield a one-element array.
        if (fenvebexPIds == null)
        {
            //获取所有商品的Lilith用pid
            fenvebexPIds = new List<string>();
            for (int i = 0, length = productIds.Length; i < length; i++)
            {
                string productId = productIds[i];
                ProductVO product = ConfigManager.GetProductConfig(productId);
                if (product.inited)
                {
                    AddToList(product.androidId, ref fenvebexPIds);
                    AddToList(product.iosId, ref fenvebexPIds);
                    AddToList(product.googleId, ref fenvebexPIds);
                    AddToList(product.googleInappId, ref fenvebexPIds);
                }
            }
        }
        FenvebexHelper.StartQueryProduct(fenvebexPIds.ToArray(), successHandle, failHandle);
    }

    private static void AddToList(string fenvebexPid, ref List<string> pidList)
    {
        if (!string.IsNullOrEmpty(fenvebexPid) && !pidList.Contains(fenvebexPid))
        {
            pidList.Add(fenvebexPid);
        }
    }

    /// <summary>
    /// 不依赖Lilith直接生成!要求测试版内商品添加一样
    /// </summary>
    private static void SetLocalProducts(string[] productIds, Action<List<ShopWindow.ShopItemData>> successHandle)
    {
        // Local items carry an empty formatted price and use the Android id as the store id;
        // whether the config is inited is not checked here.
        if (cacheShopDatas == null)
        {
            cacheShopDatas = new List<ShopWindow.ShopItemData>();
            for (int i = 0, length = productIds.Length; i < length; i++)
            {
                string productId = productIds[i];
                ProductVO product = ConfigManager.GetProductConfig(productId);
                ShopWindow.ShopItemData data = new ShopWindow.ShopItemData
                {
                    productId = productId,
                    formatPrice = string.Empty,
                    fenvebexProductId = product.androidId
                };
                cacheShopDatas.Add(data);
            }
        }

        if (successHandle != null)
        {
            successHandle(cacheShopDatas);
        }
    }
    public static void ReloadSaveData()
    {
        // Music and sound volumes fall back to 0.6 when nothing is stored under their keys.
        UserData.SynchronizeUserData();
        EgoTool.musicVolume = DataManager.GetData("Music", 0.6f);
        NGUITools.soundVolume = DataManager.GetData("Sound", 0.6f);
    }

    public static void AddCoin(int coin)
    {
        UserData.AddCoin(coin);
        ShowAddCoinMessage(DialogId.getCoinSuccessAlert, coin);
    }

    /// <summary>
    /// AddCoin credits the coins itself, while this only shows the purchase message, so the caller
    /// must credit first, as BuyProductFinish does.
    /// </summary>
    public static void BuyCoinFinish(int coin)
    {
        ShowAddCoinMessage(DialogId.buyCoinSuccessAlert, coin);
    }

    public delegate void BuyCoinHandle(string productId);
    public static event BuyCoinHandle On_BuyCoinHandle;

    public static void BuyProductFinish(string productId)
    {
        // Subscribers are told about every finished purchase, even one whose product config is not
        // inited and so grants no coins.
        if (On_BuyCoinHandle != null)
            On_BuyCoinHandle(productId);

        ProductVO product = ConfigManager.GetProductConfig(productId);
        if (product.inited)
        {
            UserData.AddCoin(product.count);
            BuyCoinFinish(product.count);
        }
    }

    public static void ShowAddCoinMessage(DialogId msgId, int coin)
    {
        // Outside play mode no message is shown.
        if (!Application.isPlaying)
            return;
        string str = ConfigManager.GetDialogText(msgId);
        // The dialog text is used as a format string, with its {0} replaced by the coin count.
        str = string.Format(str, coin);
        MessageBoard.Show(str);
    }
    #endregion

    public static int GetRandomGameIndex(int min, int max)
    {
        // Passes the seed stored in UserData on to EgoTool.RandomRange.
        return GetRandomGameIndex(min, max, UserData.RandomSeed);
    }

    /// <summary>
    /// 通过随机数获得最小和最大中的一个随机数
    /// </summary>
    /// <param name="min">最小数</param>
    /// <param name="max">最大数</param>
    /// <returns></returns>
    public static int GetRandomGameIndex(int min, int max, int randomSeed)
    {
        return EgoTool.RandomRange(min, max, randomSeed);
    }

    private static bool isCrack;

    public static bool IsCrack()
    {
        return IsCrack(false);
    }

    /// <summary>
    /// Passing true resets the stored flag to false before it is returned.
    /// </summary>
    public static bool IsCrack(bool reCheck)
    {
        if (reCheck)
        {
            isCrack = false;
        }
        return isCrack;
    }
}
