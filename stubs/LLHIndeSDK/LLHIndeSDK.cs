// Stand-in for the publisher SDK (billing, sign-in, analytics, share) as an unpaid store; answers come through the registered callbacks on the next frame.
// TestPaid is set only by test code (nothing in src, stubs or example sets it): while true, every pay request is answered as paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LLHInde
{
	public static class LLHIndeSDK
	{
		public enum LLHIndeErrorCode
		{
			Success = 0,
			Failed = 1,
		}

		public class LLHIndeUser
		{
			public string userName = string.Empty;
		}

		public class LLHIndePayRequest
		{
			public string itemId;
			public string itemName;
			public string itemDesc;
			public uint price;
			public string unit;
			public double exchangeRate;
			public string coinIconPath;
			public string extension;
			public string internalItemId;
			public bool isConsumable;
		}

		public class LLHIndeSkuItem
		{
			public string productId;
			public string formatPrice;
		}

		public delegate void LLHIndeExitDelegate (bool success, LLHIndeErrorCode errorCode, string errorMsg);
		public delegate void LLHIndeLoginDelegate (bool success, LLHIndeUser user, LLHIndeErrorCode errorCode, string errorMsg);
		public delegate void LLHIndePayDelegate (bool success, LLHIndePayRequest payRequest, LLHIndeErrorCode errorCode, string errorMsg);
		public delegate void LLHIndePermissionDelegate (bool success);
		public delegate void LLHIndePhoneLinkDelegate (string phoneNum);
		public delegate void LLHIndeRedeemDelegate (string data);
		public delegate void LLHIndeOnPurchaseResumedDelegate (string[] internalIds);
		public delegate void LLHIndeOnRecordResumedDelegate (string data);
		public delegate void LLHIndeSkuRequestDelegate (bool success, LLHIndeErrorCode errorCode, string errorMsg, LLHIndeSkuItem[] skuItems, string[] invalidProductIds);

		public static event LLHIndeExitDelegate OnLLHIndeExit;
		public static event LLHIndeLoginDelegate OnLLHIndeLogin;
		public static event LLHIndePayDelegate OnLLHIndePay;
		public static event LLHIndePermissionDelegate OnLLHIndePermission;
		public static event LLHIndePhoneLinkDelegate OnLLHIndePhoneLink;
		public static event LLHIndeRedeemDelegate OnLLHIndeRedeem;
		public static event LLHIndeOnPurchaseResumedDelegate OnLLHIndeOnPurchaseResumed;
		public static event LLHIndeOnRecordResumedDelegate OnLLHIndeOnRecordResumed;
		public static event LLHIndeSkuRequestDelegate OnLLHIndeSkuRequest;

		/// <summary>
		/// Test switch only: pay requests are answered as paid while true.
		/// </summary>
		public static bool TestPaid;

		static readonly Queue<Action> answers = new Queue<Action> ();
		static AnswerHost host;

		// Answers are delivered on the next EngineHost.BeforeUpdate by a hidden object made at the first
		// request of a world (EngineHost.Reset destroys it; answers still queued then are dropped).
		sealed class AnswerHost : MonoBehaviour
		{
			void OnEnable ()
			{
				EngineHost.BeforeUpdate += DeliverAnswers;
			}

			void OnDisable ()
			{
				EngineHost.BeforeUpdate -= DeliverAnswers;
			}
		}

		// answers queued while delivering wait for the next frame
		static void DeliverAnswers ()
		{
			for (int count = answers.Count; count > 0; count--)
				answers.Dequeue () ();
		}

		static void Answer (Action answer)
		{
			if (host == null) {
				answers.Clear ();
				GameObject go = new GameObject ("LLHIndeSDK");
				UnityEngine.Object.DontDestroyOnLoad (go);
				host = go.AddComponent<AnswerHost> ();
			}
			answers.Enqueue (answer);
		}

		public static void LLHIndeOnGameStart ()
		{
			Debug.Log ("LLHIndeSDK: game start, no record or purchase to resume");
			Answer (() => {
				if (OnLLHIndeOnRecordResumed != null)
					OnLLHIndeOnRecordResumed (null);
				if (OnLLHIndeOnPurchaseResumed != null)
					OnLLHIndeOnPurchaseResumed (null);
			});
		}

		public static string LLHIndeGetType ()
		{
			return string.Empty;
		}

		public static bool LLHIndeShouldCheckPermissions ()
		{
			return false;
		}

		public static void LLHIndeCheckPermissions ()
		{
			Answer (() => {
				if (OnLLHIndePermission != null)
					OnLLHIndePermission (true);
			});
		}

		public static bool LLHIndeIsLoginValid ()
		{
			return false;
		}

		public static void LLHIndeLogin ()
		{
			// no sign-in here: every login succeeds with a blank user
			Answer (() => {
				if (OnLLHIndeLogin != null)
					OnLLHIndeLogin (true, new LLHIndeUser (), LLHIndeErrorCode.Success, string.Empty);
			});
		}

		public static bool LLHIndeShouldUnlockInApp ()
		{
			return true;
		}

		public static bool LLHIndeIsPayValid ()
		{
			return true;
		}

		public static void LLHIndePay (LLHIndePayRequest request)
		{
			bool paid = TestPaid;
			Debug.Log ("LLHIndeSDK: pay " + request.itemId + " (" + request.internalItemId + "), paid: " + paid);
			Answer (() => {
				if (OnLLHIndePay != null)
					OnLLHIndePay (paid, request, paid ? LLHIndeErrorCode.Success : LLHIndeErrorCode.Failed, paid ? string.Empty : "not paid");
			});
		}

		public static bool LLHIndeIsQuerySkuValid ()
		{
			return false;
		}

		public static void LLHIndeQuerySkus (string[] productIds)
		{
			Answer (() => {
				if (OnLLHIndeSkuRequest != null)
					OnLLHIndeSkuRequest (false, LLHIndeErrorCode.Failed, "no sku query", null, productIds);
			});
		}

		public static void LLHIndeSaveRecord (string data)
		{
			Debug.Log ("LLHIndeSDK: SaveRecord " + data);
		}

		public static void LLHIndeReportEvent (string name, string[] args)
		{
			Debug.Log ("LLHIndeSDK: ReportEvent " + name + " [" + string.Join (",", args) + "]");
		}

		public static void LLHIndeShareImage (string imgPath)
		{
			Debug.Log ("LLHIndeSDK: ShareImage " + imgPath);
		}

		public static bool LLHIndeIsLinkPhoneValid ()
		{
			return false;
		}

		public static bool LLHIndeShouldShowLinkPhoneButton ()
		{
			return false;
		}

		public static void LLHIndeLinkPhone ()
		{
			Debug.Log ("LLHIndeSDK: phone link not offered");
		}

		public static bool LLHIndeIsGiftCodeValid ()
		{
			return false;
		}

		public static void LLHIndeRedeemGiftCode ()
		{
			Debug.Log ("LLHIndeSDK: gift codes not offered");
		}

		public static bool LLHIndeIsExitValid ()
		{
			return false;
		}

		public static void LLHIndeExit ()
		{
			Debug.Log ("LLHIndeSDK: exit not offered");
		}
	}
}
