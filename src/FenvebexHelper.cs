/*
 * Wraps a third-party platform SDK for the game: permissions, login, in-app purchases, product
 * queries, save restore, gift codes, phone linking, sharing, event reports and channel exit.
 * Callers first call Init, which subscribes the static handler methods to the SDK events. Public
 * methods store the caller's callback in a static field and start an SDK request. The matching
 * Handle...Delegate method later runs that callback and clears it, or changes game state through
 * Ego, UserData and DataManager. IsEnable guards nearly every entry point, so in editor play mode
 * most calls do nothing and no callbacks fire.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LLHInde;

public class FenvebexHelper {

	#region Lilith额外事件

	/// <summary>
	/// Event name passed to ReportEvent for every purchase report, both from ReportPayEvent and
	/// from an unlock gift code.
	/// </summary>
	private const string event_Purchase = "Purchase";
	public const string event_StageClear = "StageClear";

	#endregion

	#region 内购相关

	//internalItemId=Product+productId
	private const string PRODUCT = "Product";
	/// <summary>
	/// internalItemId of the non-consumable unlock purchase. ResolveInternalItemId and
	/// ReportPayEvent compare against it with ==, so it must stay different from any
	/// PRODUCT-prefixed id.
	/// </summary>
	private const string UNLOCK_APP = "Unlock_App";

	/// <summary>
	/// Each of these fields holds only the latest caller's callback for one request kind. A second
	/// request before the SDK answers overwrites the first callback, so the first one is never
	/// called.
	/// </summary>
	private static Action permissionFinishHandle;

	private static Action loginSuccessHandle;
	private static Action loginFailHandle;

	private static Action<List<ShopWindow.ShopItemData>> queryProductSuccessHandle;
	private static Action queryProductFailHandle;

	private static Action linkPhoneFinish;

	#endregion

	/// <summary>
	/// Ids from the most recent purchase restore, kept so they can be applied again after a cloud
	/// save is loaded over local data.
	/// </summary>
	private static string[] cachePurchaseResumeIds;

	/// <summary>
	/// Guards the event subscriptions below. C# events accept duplicates, so subscribing twice
	/// would run every handler twice per SDK callback.
	/// </summary>
	private static bool isInit = false;

	public static void Init()
	{
		if(IsEnable == false)
		{
			return;
		}


		if(isInit == true)
		{
			return;
		}
		// Set before subscribing, so a repeated Init returns at once even though the SDK start
		// call below ran earlier.
		isInit = true;

		//退出回调
		LLHIndeSDK.OnLLHIndeExit += HandleLLHIndeExitDelegate;
		//登录回调
		LLHIndeSDK.OnLLHIndeLogin += HandleLLHIndeLoginDelegate;
		//购买回调
		LLHIndeSDK.OnLLHIndePay += HandleLLHIndePayDelegate;
		//权限回调
		LLHIndeSDK.OnLLHIndePermission += HandleLLHIndePermissionDelegate;
		//绑定手机号回调
		LLHIndeSDK.OnLLHIndePhoneLink += HandleLLHIndePhoneLinkDelegate;
		//兑换码渠道回调
		LLHIndeSDK.OnLLHIndeRedeem += HandleLLHIndeRedeemDelegate;
		//内购恢复
		LLHIndeSDK.OnLLHIndeOnPurchaseResumed += HandleLLHIndeOnPurchaseResumedDelegate;
		//存档
		LLHIndeSDK.OnLLHIndeOnRecordResumed += HandleLLHIndeOnRecordResumedDelegate;
		//商品查询
		LLHIndeSDK.OnLLHIndeSkuRequest += HandleLLHIndeSkuRequestDelegate;

		// Called after all handlers are attached, so callbacks that the SDK raises on start, such
		// as record or purchase restores, have a listener.
		LLHIndeSDK.LLHIndeOnGameStart();
	}

	/// <summary>
	/// 读取远程服务器配置文件
	/// </summary>
	/// <returns>The remote config.</returns>
	public static IEnumerator ReadRemoteConfig()
	{
		string cfgPath = "http://cdn.example/remoteConfig.txt";
		WWW www = new WWW(cfgPath);

		// A coroutine, so the caller must run it with StartCoroutine. Execution resumes here once
		// the request has finished or failed.
		yield return www;

		// Only a response with no error text is passed to ConfigManager. On failure the previous
		// config stays, and the error is only logged.
		if (www.isDone && 
			string.IsNullOrEmpty(www.error))
		{
			string value = www.text;

			ConfigManager.InitFenvebexCfg(value);
		}
		else
		{
			Debug.Log("读取Lilith配置错误:" + www.error + "===" + cfgPath);
		}

		// Runs on both branches and reads the "redeem" entry, so ConfigManager must be able to
		// return that entry even when the download failed.
		Debug.Log("是否显示兑换码：" + CheckCanRedeem() + "====remoteValue:" + ConfigManager.GetFenvebexCfg("redeem").value);
	}



	//查询渠道是否配置该文件
	public static bool NeedReadRemoteConfig
	{
		get
		{
			// Hard-wired to false, so any caller that checks this property never starts
			// ReadRemoteConfig.
			return false;
		}
	}

	/// <summary>
	/// 权限检查
	/// </summary>
	/// <param name="finishHandle">Finish handle.</param>
	public static void CheckPermissions(Action finishHandle)
	{
		if(IsEnable == false)
		{
			return;
		}


		Debug.Log("CheckPermissions！");
		// Stored before the SDK call, because HandleLLHIndePermissionDelegate reads and clears
		// this field whenever the result comes back.
		FenvebexHelper.permissionFinishHandle = finishHandle;

		if (LLHIndeSDK.LLHIndeShouldCheckPermissions()) {
			LLHIndeSDK.LLHIndeCheckPermissions ();
		} else {
			Debug.Log("No need CheckPermissions！");
			// When the SDK needs no check, the handler is called at once. finishHandle then runs
			// before CheckPermissions returns, just as it would after an asynchronous SDK result.
			HandleLLHIndePermissionDelegate(true);
		}
	}


	/// <summary>
	/// 查看是否需要登录
	/// </summary>
	/// <returns><c>true</c>, if need login was ised, <c>false</c> otherwise.</returns>
	public static bool IsNeedLogin()
	{
		if(IsEnable == false)
		{
			return false;
		}


		// The method returns the SDK's login-valid flag directly. When it is true, StartLogin asks
		// the SDK to log in.
		return LLHIndeSDK.LLHIndeIsLoginValid ();
	}


	/// <summary>
	/// 进行登录
	/// </summary>
	/// <param name="successHandle">Success handle.</param>
	/// <param name="failHandle">Fail handle.</param>
	public static void StartLogin (Action successHandle, Action failHandle)
	{
		if(IsEnable == false)
		{
			return;
		}


		Debug.Log("Start Login！");
		// Both callbacks are stored first. HandleLLHIndeLoginDelegate calls one of them and then
		// clears both.
		FenvebexHelper.loginSuccessHandle = successHandle;
		FenvebexHelper.loginFailHandle = failHandle;

		if (IsNeedLogin ()) {
			LLHIndeSDK.LLHIndeLogin ();
		} else {
			Debug.Log("Login not valid！");
			// When the SDK login flow is not used, success is reported at once through
			// LoginSuccess, which also clears the stored success callback.
			LoginSuccess ();
		}
	}

	/// <summary>
	/// 购买商品
	/// </summary>
	/// <param name="productId">商品ID.</param>
	/// <param name="fenvebexProductId">Lilith平台商品ID.</param>
	public static void BuyProduct(string productId, string fenvebexProductId)
	{
		// Logged before the IsEnable check, so the request shows in editor logs even though no
		// purchase starts.
		Debug.Log("BuyProduct:" + productId);

		if(IsEnable == false)
		{
			return;
		}


		if(LLHIndeSDK.LLHIndeIsPayValid())
		{
			// The product's price, name, description and count come from local config keyed by the
			// game's own id. The platform id is used only as itemId.
			ProductVO productVO = ConfigManager.GetProductConfig(productId);

			LLHIndeSDK.LLHIndePayRequest request = new LLHIndeSDK.LLHIndePayRequest();	
			float price = productVO.price;

			price *= Config.priceRate;

			request.itemId = fenvebexProductId;
			request.itemName = ConfigManager.GetDialogText(productVO.itemName);
			request.itemDesc = ConfigManager.GetDialogText(productVO.itemDesc);

			// Price is sent in hundredths. For example, config price 1.99 with priceRate 1 gives
			// Round(199.0), which is 199.
			request.price =  (uint)Mathf.Round(price * 100);
			request.unit = request.itemName;
			// Price per unit of the item. With price 1.99 and count 12 this gives about 0.166.
			request.exchangeRate = ((double)price) / productVO.count;
			request.coinIconPath = "CoinIcon.png";
			request.extension = productId;
			// "Product" + productId, for example "Product1003". The pay callback returns this
			// value, and ExchangeProductId strips the prefix back off.
			request.internalItemId = PRODUCT + productId;
			request.isConsumable = true;

			Debug.Log(string.Format("Pay Request [id:{0}+name:{1}+desc:{2}+price:{3}+rate:{4}+extension:{5}+icon:{6}+internalId:{7}", request.itemId,request.itemName,request.itemDesc,request.price,request.exchangeRate,request.extension,request.coinIconPath,request.internalItemId));

			// The dialog stays open until HandleLLHIndePayDelegate closes it. That handler closes
			// it first on every result.
			ShowPayingDialog();
			LLHIndeSDK.LLHIndePay(request);
		}
		else
		{
			ShowMsg(ConfigManager.GetDialogText(DialogId.payIsNotValidMsg),  MessageBoard.MessageType.error);
		}
	}

	/// <summary>
	/// 是否需要查询内购列表
	/// </summary>
	/// <returns><c>true</c>, if need query product was ised, <c>false</c> otherwise.</returns>
	public static bool IsNeedQueryProduct()
	{
		if(IsEnable == false)
		{
			return false;
		}


		Debug.Log("IsNeedQueryProduct：" + LLHIndeSDK.LLHIndeIsQuerySkuValid());
		return LLHIndeSDK.LLHIndeIsQuerySkuValid();
	}

	/// <summary>
	/// 开始查询内购列表
	/// </summary>
	/// <param name="fenvebexProductIds">Lilith平台商品ID数组.</param>
	/// <param name="successHandle">Success handle.</param>
	/// <param name="failHandle">Fail handle.</param>
	public static void StartQueryProduct(string[] fenvebexProductIds, Action<List<ShopWindow.ShopItemData>> successHandle, Action failHandle)
	{
		if(IsEnable == false)
		{
			return;
		}

		
		// These callbacks are not cleared after the result arrives. A later callback from the SDK
		// would call them again.
		FenvebexHelper.queryProductSuccessHandle = successHandle;
		FenvebexHelper.queryProductFailHandle = failHandle;

		Debug.Log("StartQueryProduct:" + String.Join(",",fenvebexProductIds));

		LLHIndeSDK.LLHIndeQuerySkus(fenvebexProductIds);
	}

	/// <summary>
	/// 检查是否支持解锁功能
	/// </summary>
	/// <returns><c>true</c>, if need query unlock product was ised, <c>false</c> otherwise.</returns>
	public static bool IsNeedQueryUnlockAppProduct()
	{
		if(IsEnable == false)
		{
			return false;
		}

		
		// The unlock product is queried only when the platform sells the unlock in-app and SKU
		// queries are enabled.
		if(CheckIsAppNeedUnlock() == false)
		{
			return false;
		}

		Debug.Log("IsNeedQueryUnlockProduct：" + IsNeedQueryProduct());
		return IsNeedQueryProduct();
	}

	/// <summary>
	/// 开始查询解锁商品
	/// </summary>
	/// <param name="successHandle">Success handle.</param>
	/// <param name="failHandle">Fail handle.</param>
	public static void StartQueryUnlockProduct(Action<List<ShopWindow.ShopItemData>> successHandle, Action failHandle)
	{
		// Queries only the unlock product. The result goes through the same handlers as a normal
		// product query.
		string[] fenvebexProductIds = new string[]{UnlockAppFenvebexId};
		StartQueryProduct(fenvebexProductIds, successHandle, failHandle);
	}

	/// <summary>
	/// 上传存档
	/// </summary>
	/// <param name="data">Data.</param>
	public static void SaveRecord(string data)
	{
		if(IsEnable == false)
		{
			return;
		}


		Debug.Log("lilith上传存档：" + data);
		LLHIndeSDK.LLHIndeSaveRecord(data);
	}

	private static string UnlockAppFenvebexId
	{
		get
		{
			string fenvebexId = "com.lilithgame.isoland2.unlock.t2";

			// Returns the default id unless the platform type matches the case below. When
			// IsEnable is false the type is an empty string, so the default is used.
			switch (GetPlatformType ()) {
			case "google_inapp":
				fenvebexId = "com.lilithgame.isoland2lite.unlock.bta";
				break;
			default:
				break;
			}

			return fenvebexId;
		}
	}

	public static void UnlockApp()
	{
		Debug.Log("start UnlockApp");
		if(IsEnable == false)
		{
			return;
		}


		if(LLHIndeSDK.LLHIndeIsPayValid())
		{
			float price = 12f;
			// Fixed base price scaled by the global rate. For example, priceRate 1 gives 12, which
			// is sent as 1200 in hundredths.
			price *= Config.priceRate;

			string fenvebexId = UnlockAppFenvebexId;

			LLHIndeSDK.LLHIndePayRequest request = new LLHIndeSDK.LLHIndePayRequest();	
			request.itemId = fenvebexId;
			request.itemName = ConfigManager.GetDialogText(DialogId.unlockAppName);
			request.itemDesc = ConfigManager.GetDialogText(DialogId.unlockAppDesc);
			request.price =  (uint)Mathf.Round(price * 100);
			request.unit = request.itemName;
			// Dividing by 1 leaves the scaled price unchanged as the rate, because the unlock
			// counts as a single unit.
			request.exchangeRate = (price) / 1;
			request.coinIconPath = string.Empty;
			request.extension = string.Empty;
			request.internalItemId = UNLOCK_APP;
			// Non-consumable, unlike BuyProduct. A restore can therefore return UNLOCK_APP, and
			// ResolveInternalItemId applies it.
			request.isConsumable = false;

			Debug.Log(string.Format("UnlockApp Request [id:{0}+name:{1}+desc:{2}+price:{3}+rate:{4}+extension:{5}+icon:{6}+internalId:{7}", request.itemId,request.itemName,request.itemDesc,request.price,request.exchangeRate,request.extension,request.coinIconPath,request.internalItemId));

			ShowPayingDialog();
			LLHIndeSDK.LLHIndePay(request);
		}
		else
		{
			ShowMsg(ConfigManager.GetDialogText(DialogId.payIsNotValidMsg),  MessageBoard.MessageType.error);
		}
	}

	/// <summary>
	/// 显示购买中对话框
	/// </summary>
	private static void ShowPayingDialog()
	{
		AppUtil.ShowDialog(ConfigManager.GetDialogText(DialogId.payingTitle), ConfigManager.GetDialogText(DialogId.payingContent));
	}

	/// <summary>
	/// 关闭购买中对话框
	/// </summary>
	private static void ClosePayingDialog()
	{
		AppUtil.CloseDialog();
	}

	/// <summary>
	/// 检查是否支持内购功能
	/// </summary>
	/// <returns><c>true</c>, if valid app pay was checked, <c>false</c> otherwise.</returns>
	public static bool CheckIsAppNeedUnlock()
	{
		if(IsEnable == false)
		{
			return false;
		}


		// The SDK flag is passed through as-is: true when the platform sells the full-game unlock
		// in-app.
		if(LLHIndeSDK.LLHIndeShouldUnlockInApp())
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 检查是否需要显示绑定电话按钮
	/// </summary>
	/// <returns><c>true</c>, if show link phone btn was checked, <c>false</c> otherwise.</returns>
	public static bool CheckNeedShowLinkPhoneBtn()
	{
		if(IsEnable == false)
		{
			return false;
		}


		// The SDK's show-button flag is used only when phone linking is enabled on the platform.
		if(LLHIndeSDK.LLHIndeIsLinkPhoneValid() == false)
		{
			return false;
		}

		return LLHIndeSDK.LLHIndeShouldShowLinkPhoneButton ();
	}

	/// <summary>
	/// 绑定电话号码
	/// </summary>
	/// <param name="finish">Finish.</param>
	public static void LinkPhoneNum(Action finish)
	{
		// Uses the same check as the UI button, so when the button would be hidden the call does
		// nothing and finish is never called.
		if(CheckNeedShowLinkPhoneBtn() == false)
		{
			return;
		}

		// HandleLLHIndePhoneLinkDelegate calls this callback once and then clears it.
		FenvebexHelper.linkPhoneFinish = finish;

		Debug.Log("开始绑定电话");
		LLHIndeSDK.LLHIndeLinkPhone();
	}

	/// <summary>
	/// 是否需要显示兑换码
	/// </summary>
	/// <returns><c>true</c>, if can redeem was checked, <c>false</c> otherwise.</returns>
	public static bool CheckCanRedeem()
	{
		if(IsEnable == false)
		{
			return false;
		}


		bool isValid = LLHIndeSDK.LLHIndeIsGiftCodeValid ();
		return isValid;
	}

	/// <summary>
	/// Google兑换码
	/// </summary>
	public static void RedeemGiftCode()
	{
		if(IsEnable == false)
		{
			return;
		}

		LLHIndeSDK.LLHIndeRedeemGiftCode();
	}

	/// <summary>
	/// 分享图片
	/// </summary>
	/// <param name="imgPath">Image path.</param>
	/// <param name="languageId">Language identifier.</param>
	public static void ShareImage(string imgPath, LanguageId languageId)
	{
		Debug.Log("Start Share:" + imgPath + "==Language:" + languageId.ToString());

		if(IsEnable == false)
		{
			return;
		}

		LLHIndeSDK.LLHIndeShareImage(imgPath);
	}

	/// <summary>
	/// 上报事件
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="args">Arguments.</param>
	public static void ReportEvent(string name, params string[] args)
	{
		Debug.Log("ReportEvent:" + name + "===" + string.Join(",", args));
		if(IsEnable == false)
		{
			return;
		}

		LLHIndeSDK.LLHIndeReportEvent (name, args);
	}

	/// <summary>
	/// 检查是否lilith中断
	/// </summary>
	/// <returns><c>true</c>, if fenvebex exit was checked, <c>false</c> otherwise.</returns>
	public static bool CheckFenvebexExit()
	{
		if(IsEnable == false)
		{
			return false;
		}


		Debug.Log("是否需要渠道退出:" + LLHIndeSDK.LLHIndeIsExitValid());

		if(LLHIndeSDK.LLHIndeIsExitValid())
		{
			// Returns true after handing exit to the SDK. The game quits later, in
			// HandleLLHIndeExitDelegate, only if the SDK reports success.
			LLHIndeSDK.LLHIndeExit ();
			return true;
		}

		return false;
	}

    /// <summary>
    /// 获取平台类型
    /// </summary>
    /// <returns>The platform.</returns>
    public static string GetPlatformType()
    {
		if(IsEnable == false)
		{
			return string.Empty;
		}


        return LLHIndeSDK.LLHIndeGetType();
    }


	/// <summary>
	/// 权限检查回调
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	private static void HandleLLHIndePermissionDelegate(bool success)
    {
        if (permissionFinishHandle != null)
        {
            // The callback runs whatever the success value is. A failed permission check looks the
            // same to the caller.
            permissionFinishHandle();
        }

        // Cleared so that a later permission result cannot call an old callback a second time.
        permissionFinishHandle = null;
    }

	/// <summary>
	/// 登录结果回调  错误类型文档定义
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="user">User.</param>
	/// <param name="errorCode">Error code.</param>
	/// <param name="errorMsg">Error message.</param>
	private static void HandleLLHIndeLoginDelegate(bool success,LLHIndeSDK.LLHIndeUser user, LLHIndeSDK.LLHIndeErrorCode errorCode, string errorMsg)
    {
        // Only the error code decides success here. The success flag is only logged.
        if (errorCode == LLHIndeSDK.LLHIndeErrorCode.Success)
        {
            LoginSuccess();
        }
        else
        {
            if (loginFailHandle != null)
            {
                loginFailHandle();
            }
        }

        // Both callbacks are cleared whatever the outcome, so each StartLogin gets at most one
        // callback.
        loginSuccessHandle = null;
        loginFailHandle = null;
        Debug.Log(string.Format("登录回调----status:{0}  user:{1}  err:{2}  errMsg:{3}",success,user.userName,errorCode.ToString(),errorMsg));
    }

	/// <summary>
	/// 登录成功
	/// </summary>
	private static void LoginSuccess()
	{
		if(loginSuccessHandle != null)
		{
			loginSuccessHandle();
		}

		// Cleared here so that the direct success call from StartLogin also counts as used.
		loginSuccessHandle = null;
	}

	/// <summary>
	/// 查询内购列表回调
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="errorCode">Error code.</param>
	/// <param name="errorMsg">Error message.</param>
	/// <param name="skuItems">Sku items.</param>
	/// <param name="invalidProductIds">Invalid product identifiers.</param>
	private static void HandleLLHIndeSkuRequestDelegate(bool success, LLHIndeSDK.LLHIndeErrorCode errorCode , string errorMsg , LLHIndeSDK.LLHIndeSkuItem[] skuItems , string[] invalidProductIds)
	{
		Debug.Log(string.Format("商店内购查询回调：success:{0} == errCode:{1} ==errMsg:{2} ==invalidPids:{3}",success,errorCode.ToString(),errorMsg,invalidProductIds != null ? string.Join(",",invalidProductIds) : string.Empty));
		// Success needs both the flag and a Success error code. Every other combination calls the
		// fail callback.
		if(success)
		{
			if(errorCode == LLHIndeSDK.LLHIndeErrorCode.Success)
			{
				if(queryProductSuccessHandle != null)
				{
					List<ShopWindow.ShopItemData> productConfigs = new List<ShopWindow.ShopItemData>();
					// A null SKU array gives an empty list, so the success callback still runs
					// with zero items.
					if(skuItems != null)
					{
						foreach(LLHIndeSDK.LLHIndeSkuItem item in skuItems)
						{
							// Maps the platform id back to the game's product id through config.
							// The platform id is also kept for later BuyProduct calls.
							string productId = GetProductIdByFenvebexPid(item.productId);
							ShopWindow.ShopItemData data = new ShopWindow.ShopItemData();

							data.productId = productId;
							data.formatPrice = item.formatPrice;
							data.fenvebexProductId = item.productId;

							productConfigs.Add(data);
						}
					}

					queryProductSuccessHandle(productConfigs);
					Debug.Log("解析到商店列表：" + productConfigs.Count);
				}
			}
			else
			{
				if(queryProductFailHandle != null)
				{
					queryProductFailHandle();
				}
			}
		}
		else
		{
			if(queryProductFailHandle != null)
			{
				queryProductFailHandle();
			}
		}
	}

	/// <summary>
	/// 根据lilithId获取商品ID
	/// </summary>
	/// <returns>The product identifier by fenvebex p identifier.</returns>
	/// <param name="fenvebexPid">Fenvebex p identifier.</param>
	private static string GetProductIdByFenvebexPid(string fenvebexPid)
	{
		return ConfigManager.GetProductIdByFenvebexPid(fenvebexPid);
	}
	//下面这2个应该一块走  恢复：执行顺序 先恢复存档==》恢复内购

	/// <summary>
	/// 存档恢复回调
	/// </summary>
	/// <param name="data">Data.</param>
    private static void HandleLLHIndeOnRecordResumedDelegate(string data)
    {
		// A null or empty record means there is no cloud save to apply, so no dialog is shown.
		if(string.IsNullOrEmpty(data))
		{
			Debug.Log("存档恢复回调==没有存档需要恢复！");
			return;
		}


		Debug.Log("存档恢复回调" + data);

		// The save is replaced only after the player confirms the alert. Dismissing it keeps the
		// local save.
		AlertWindow.Show(DialogId.saveDataRestoreAlert, () => {
			 //先存一下
			 PlayerPrefsFile.SetDictionary(data);

			 // The restored data is written first and then reloaded, so the reload reads the cloud
			 // save instead of the old local one.
			 Ego.ReloadSaveData();
			 ShowMsg(ConfigManager.GetDialogText(DialogId.saveDataRestoreOk), MessageBoard.MessageType.normal);

			 // Restored purchases that arrived earlier are applied again without messages, so an
			 // unlock already granted stays on top of the newly loaded save.
			 if(cachePurchaseResumeIds != null)
			{
				Debug.Log("存档恢复之后重新处理内购恢复！");
				ResolvePurchaseResumed(cachePurchaseResumeIds, silence:true);
			}
		});
    }

	/// <summary>
	/// 内购恢复回调
	/// </summary>
	/// <param name="internalIds">Internal identifiers.</param>
	private static void HandleLLHIndeOnPurchaseResumedDelegate(string[] internalIds)
    {
		// Only null counts as nothing to restore. An empty array is still cached and iterated, and
		// does nothing.
		if(internalIds == null)
		{
			Debug.Log("内购恢复回调==没有内购需要恢复！");
			return;
		}


        Debug.Log("内购恢复回调：" + String.Join(",",internalIds));

		// Cached before resolving, so a save restore confirmed later can apply these ids again.
		cachePurchaseResumeIds = internalIds;

		ResolvePurchaseResumed(internalIds);
    }

	/// <summary>
	/// 解析所有内购恢复ID
	/// </summary>
	/// <param name="internalIds">Internal identifiers.</param>
	/// <param name="silence">If set to <c>true</c> silence(静默).</param>
	private static void ResolvePurchaseResumed(string[] internalIds, bool silence = false)
	{
		foreach(string internalId in internalIds)
		{
			// fromRestore is true, so consumable Product ids are skipped and only the unlock takes
			// effect on restore.
			ResolveInternalItemId(internalId, true, silence);
		}
	}

	/// <summary>
	/// 兑换码兑换回调
	/// </summary>
	/// <param name="data">Data.</param>
	private static void HandleLLHIndeRedeemDelegate(string data)
    {
		Debug.Log("兑换成功：" + data);
		// Expected format is "coin:<amount>". For example, "coin:50" splits into ["coin","50"] and
		// adds 50 coins. A missing or non-positive amount adds nothing.
		if(data.StartsWith("coin"))
		{
			string[] tmps = data.Split(new string[]{":"},StringSplitOptions.RemoveEmptyEntries);
			if(tmps.Length > 1)
			{
				string value = tmps[1];

				int coin = 0;
				int.TryParse(value, out coin);
				if(coin > 0)
				{
					Ego.AddCoin(coin);
				}
			}
		}
		else if(data.StartsWith("unlock"))
		{
			// Unlock is granted with its message shown, and then reported like a purchase.
			UnlockAppFinish(silence:false);


			ReportEvent(event_Purchase, new string[]{UNLOCK_APP, "1.99", "12", "0"});
		}
		else
		{
			Debug.Log("解析失败：" + data);
		}
    }

	/// <summary>
	/// 手机绑定回调
	/// </summary>
	/// <param name="phoneNum">Phone number.</param>
    private static void HandleLLHIndePhoneLinkDelegate(String phoneNum)
    {
        //Lilith更改 绑定电话号码 增加金币
		Ego.AddCoin(1);

		// The single coin is added before the finish callback runs, so the callback sees the
		// updated balance.
		if(linkPhoneFinish != null)
		{
			linkPhoneFinish();
		}
		linkPhoneFinish = null;

        Debug.Log("绑定手机号回调：" + phoneNum);
    }

	/// <summary>
	/// 购买结果回调  错误类型文档定义
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="payRequest">Pay request.</param>
	/// <param name="errorCode">Error code.</param>
	/// <param name="errorMsg">Error message.</param>
	private static void HandleLLHIndePayDelegate(bool success , LLHIndeSDK.LLHIndePayRequest payRequest, LLHIndeSDK.LLHIndeErrorCode errorCode , String errorMsg)
    {
		// Closed before anything else, so the "paying" dialog from BuyProduct or UnlockApp closes
		// on every outcome.
		ClosePayingDialog();

		Debug.Log(string.Format("购买回调：success:{0} == errCode:{1} ==errMsg:{2}",success,errorCode.ToString(),errorMsg));

        if (success)
        {
            if (errorCode == LLHIndeSDK.LLHIndeErrorCode.Success)
            {
				// The item is granted first and then reported. Granting goes through the normal
				// path with fromRestore false, so consumables are credited.
				ResolveInternalItemId(payRequest.internalItemId);

				ReportPayEvent(payRequest.internalItemId, payRequest.price);
            }
			else
			{
				ShowMsg(DialogId.payFailMsg,  MessageBoard.MessageType.error);
			}
        }
		else
		{
			// A failed payment with this specific error code is treated as an unlock restore, not
			// as a failure. The unlock message still shows, because silence is false.
			if((int)errorCode == -32)
			{
				ResolveInternalItemId(UNLOCK_APP, true);
			}
			else
			{
				ShowMsg(DialogId.payFailMsg,  MessageBoard.MessageType.error);
			}
		}
    }

	/// <summary>
	/// 提交内购事件
	/// </summary>
	/// <param name="internalItemId">Internal item identifier.</param>
	/// <param name="payPrice">原始价格</param>
	private static void ReportPayEvent(string internalItemId, uint payPrice)
	{
		if(internalItemId == UNLOCK_APP)
		{
			float rateValue = 1;
			// The rate is 1 when the price equals 12. Otherwise it is the price divided by 12, for
			// example 2400 gives 200.
			if(payPrice != 12)
			{
				rateValue = payPrice / 12f;
			}
			ReportEvent(event_Purchase, new string[]{UNLOCK_APP, "1.99", "12", rateValue.ToString()});
		}
		else if(internalItemId.StartsWith(PRODUCT))
		{
			// Known product ids get a fixed price and count for the report. Any other id reports 0
			// and 0.
			string productId = ExchangeProductId(internalItemId);

			float price = 0;
			float count = 0;

			switch(productId)
			{
			case "1001":
				price = 0.99f; 
				count = 1;
				break;
			case "1002":
				price = 0.99f; 
				count = 6;
				break;
			case "1003":
				price = 1.99f; 
				count = 12; 
				break;
			case "1004":
				price = 4.99f; 
				count = 30;
				break;
			}

			// Reports the full internal id, such as "Product1002", not the stripped product id.
			ReportEvent(event_Purchase, new string[]{internalItemId,price.ToString(),count.ToString(),"1"});
		}
	}


	/// <summary>
	/// 解析内购ID信息
	/// </summary>
	/// <param name="internalItemId">Internal item identifier.</param>
	/// <param name="fromRestore">If set to <c>true</c> from restore.</param>
	/// <param name="silence">If set to <c>true</c> silence.</param>
	private static void ResolveInternalItemId(string internalItemId, bool fromRestore = false, bool silence = false)
	{
		Debug.Log("解析InternalItemId：" + internalItemId);
		// Ids are matched in order: the exact unlock id, then the PRODUCT prefix. Anything else is
		// only logged.
		if(internalItemId == UNLOCK_APP)
		{
			UnlockAppFinish(silence);
		}
		else if(internalItemId.StartsWith(PRODUCT))
		{
			//消耗性商品 恢复购买时 忽略
			if(fromRestore == true)
			{
				// Consumables were already granted at purchase time, so restoring them would grant
				// them twice.
				Debug.Log("消耗品,不恢复：" + internalItemId);
				return;
			}


			string productId = ExchangeProductId(internalItemId);

			// Receives the id without its prefix, for example "1003" from "Product1003".
			Ego.BuyProductFinish(productId);
		}
		else
		{
			Debug.Log("解析失败：" + internalItemId);
		}
	}

	/// <summary>
	/// 内购ID转换为商品ID
	/// </summary>
	/// <returns>The product identifier.</returns>
	/// <param name="internalItemId">Internal item identifier.</param>
	private static string ExchangeProductId(string internalItemId)
	{
		// Removes every occurrence of "Product", not just the leading one. "Product1001" gives
		// "1001".
		string productId = internalItemId.Replace(PRODUCT, string.Empty);

		return productId;
	}

	private static void UnlockAppFinish(bool silence = false)
	{
		Debug.Log ("lilith解锁游戏成功！");

		//前置于DataManager.CloseEgo的情况下，不可用
		if(EgoManager.Inited == false)
		{
			// The unlock is ignored when this manager is not yet initialised. The flag is then not
			// set, and nothing is saved for this callback.
			return;
		}


		// Runs only on the first unlock. Repeated restores or callbacks after that do nothing.
		if(UserData.IsFullGameUnlocked == false)
		{
			UserData.IsFullGameUnlocked = true;

			if(silence == false)
			{
				MessageBoard.Show(DialogId.trialUnlockMsg);
			}


			//解锁了内购界面 需要关闭
			GUIControl.CloseWindow(ScreenName.Trial);

			// Saved immediately, so the unlock flag survives even if the app closes right after
			// the purchase.
			DataManager.SaveNow();
		}
	}

	/// <summary>
	/// 渠道退出回调  错误类型文档定义
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="errorCode">Error code.</param>
	/// <param name="errorMsg">Error message.</param>
	private static void HandleLLHIndeExitDelegate(bool success , LLHIndeSDK.LLHIndeErrorCode errorCode, String errorMsg)
    {
		Debug.Log ("Exit回调：" + success + "===" + errorCode.ToString() + "===" + errorMsg);
        if (success)
        {
            // The game quits only when the SDK reports both the success flag and a Success code.
            // Otherwise the exit request is ignored.
            if (errorCode == LLHIndeSDK.LLHIndeErrorCode.Success)
            {
				EgoTool.Quit();
            }
        }
    }

	/// <summary>
	/// 显示提示
	/// </summary>
	/// <param name="msgId">Message identifier.</param>
	/// <param name="type">Type.</param>
	private static void ShowMsg(DialogId msgId, MessageBoard.MessageType type)
	{
		MessageBoard.Show(msgId, type);
	}

	/// <summary>
	/// 显示提示
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="type">Type.</param>
	private static void ShowMsg(string msg, MessageBoard.MessageType type)
	{
		MessageBoard.Show(msg, type);
	}

	public static bool IsEnable
	{
		get
		{
			
			// Disabled only while playing inside the editor, where the native SDK is unavailable.
			// Builds on a device always return true.
			if(Application.isEditor && Application.isPlaying)
			{
				//游戏运行中的编辑器情况下
				return false;
			}


			return true;
		}
	}
}
