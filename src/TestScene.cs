/*
 * A test scene whose immediate-mode GUI drives each FenvebexHelper entry point by hand: init,
 * permissions, login, phone link, redeem, unlock, share, purchases and exit. Pressing Init first
 * subscribes the SDK callbacks, then caches the capability flags shown in the labels and requests
 * the product list. The product list arrives through QueryProductSuccess and is drawn as buy
 * buttons. The Rate button cycles Config.priceRate through the inspector values, which changes the
 * prices built by later purchase requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestScene : MonoBehaviour {

	/// <summary>
	/// Game product ids passed to Ego.GetQueryProducts when Init is pressed.
	/// </summary>
	public string[] productIds;
	public float[] priceRates;

	private bool canRedeem;
	private bool isAppNeedUnlock;
	private bool needShowLinkPhoneBtn;
	private bool isNeedLogin;

	/// <summary>
	/// Stays null until a product query succeeds, and DrawShopItems draws nothing until then.
	/// </summary>
	private List<ShopWindow.ShopItemData> shopItemDatas;
	private float btnHeight = 60;
	private int rateIndex;

	Vector2 scrollPos = Vector2.zero;

	// Use this for initialization
	void Start () 
	{
		ConfigManager.Init();

		EgoLogOutput.CheckCreate();
		// Turns on the on-screen log, so results from SDK callbacks are visible on the device.
		// StartGame turns it off again.
		EgoLogOutput.instance.logOnGUI = true;
	}

	/// <summary>
	/// 查询商店成功
	/// </summary>
	/// <param name="datas">Datas.</param>
	private void QueryProductSuccess(List<ShopWindow.ShopItemData> datas)
	{
		shopItemDatas = datas;
	}

	/// <summary>
	/// 查询商店失败
	/// </summary>
	private void QueryProductFail()
	{
		Debug.Log("内购初始化失败！");
	}

	/// <summary>
	/// 检查lilith配置 检查登录
	/// </summary>
	private void InitFenvebex()
	{
		// Must run before the other buttons, because the SDK callbacks only reach FenvebexHelper
		// after this subscribes them.
		FenvebexHelper.Init();

		canRedeem = FenvebexHelper.CheckCanRedeem();

		isAppNeedUnlock = FenvebexHelper.CheckIsAppNeedUnlock();

		needShowLinkPhoneBtn = FenvebexHelper.CheckNeedShowLinkPhoneBtn();

		isNeedLogin = FenvebexHelper.IsNeedLogin();


		// The query result arrives later, through the two callbacks below.
		Ego.GetQueryProducts(productIds, QueryProductSuccess, QueryProductFail);
	}
	
	void OnGUI () 
	{
		GUILayout.BeginArea (new Rect (800, 50, 1000, 1080));
		scrollPos = GUILayout.BeginScrollView (scrollPos);

		GUILayout.BeginHorizontal();
		GUILayout.Label("<Size=20>显示兑换码按钮：" + canRedeem + "</size>");
		GUILayout.Label("<Size=20>需要内购解锁：" + isAppNeedUnlock + "</size>");
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Label("<Size=20>需要显示绑定手机：" + needShowLinkPhoneBtn + "</size>");
		GUILayout.Label("<Size=20>需要登录：" + isNeedLogin + "</size>");
		GUILayout.Label("<Size=20>价格比例：" + Config.priceRate + "</size>");
		GUILayout.EndHorizontal();

		if (GUILayout.Button ("<Size=30>Init</size>",  GUILayout.Height(btnHeight))) 
		{
			InitFenvebex();
		}

		if (GUILayout.Button ("<Size=30>CheckPermissions</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.CheckPermissions(PermissionsFinish);
		}
		if (GUILayout.Button ("<Size=30>CheckLogin</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.StartLogin(LoginFinish, LoginFail);
		}

		if (GUILayout.Button ("<Size=30>LinkPhoneNum</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.LinkPhoneNum(()=>
			{
				needShowLinkPhoneBtn = FenvebexHelper.CheckNeedShowLinkPhoneBtn();
			});
		}

		if (GUILayout.Button ("<Size=30>Redeem</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.RedeemGiftCode();
		}

		if (GUILayout.Button ("<Size=30>Unlock</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.UnlockApp();
		}


		if (GUILayout.Button ("<Size=30>Share</size>",  GUILayout.Height(btnHeight))) 
		{
			StartCoroutine(TestShare());
		}

		if(GUILayout.Button("<Size=30>Rate</size>", GUILayout.Height(btnHeight)))
		{
			rateIndex++;

			// Wraps the index back to 0 after the last entry. With three rates the index goes 1,
			// 2, 0, so the first press selects the second entry.
			if(rateIndex > priceRates.Length - 1)
			{
				rateIndex = 0;
			}

			Config.priceRate = priceRates[rateIndex];
		}

		DrawShopItems();

		if (GUILayout.Button ("<Size=30>Exit</size>",  GUILayout.Height(btnHeight))) 
		{
			FenvebexHelper.CheckFenvebexExit();
		}

		if (GUILayout.Button ("<Size=30>StartGame</size>",  GUILayout.Height(btnHeight))) 
		{
			EgoLogOutput.instance.logOnGUI = false;
			Application.LoadLevelAsync(1);
		}

		GUILayout.EndScrollView ();
		GUILayout.EndArea();
	}

	/// <summary>
	/// 绘制商店
	/// </summary>
	private void DrawShopItems()
	{
		GUILayout.BeginHorizontal();
		if(shopItemDatas != null)
		{
			int num = shopItemDatas.Count;
			for(int index = 0; index < num; index ++)
			{
				ShopWindow.ShopItemData item = shopItemDatas[index];
				GUILayout.BeginVertical();
				GUILayout.Label("<Size=20>fenvebexPid:" + item.fenvebexProductId + "(" + item.formatPrice + ")</size>");
				if(GUILayout.Button(string.Format("<Size=30>Buy {0}</size>", item.productId), GUILayout.Height(btnHeight)))
				{
					FenvebexHelper.BuyProduct(item.productId, item.fenvebexProductId);
				}
				GUILayout.EndVertical();
			}
		}
		GUILayout.EndHorizontal();
	}

	private IEnumerator TestShare()
	{
		// Waiting for the end of the frame makes the screenshot capture the fully rendered frame,
		// GUI included.
		yield return new WaitForEndOfFrame();

		string saveName = "Share.png";
		// The full path is built under persistentDataPath, while the capture itself uses only the
		// bare file name.
		string path = Application.persistentDataPath + "/" + saveName;
		Application.CaptureScreenshot(saveName);


		// A short wait before ShareImage gives the screenshot time to be written before its path
		// is shared.
		yield return new WaitForSeconds(0.3f);

		FenvebexHelper.ShareImage(path, LanguageId.Chinese);
	}

	private void PermissionsFinish()
	{
		Debug.Log("权限检查成功");
	}

	private void LoginFinish()
	{
		Debug.Log("登录成功");
	}

	private void LoginFail()
	{
		Debug.Log("登录失败");
	}
}
