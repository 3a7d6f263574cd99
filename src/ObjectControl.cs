/*
 * Central game module holding the cameras, effects and fonts that other code reaches through the
 * static instance. Initialisation sets the instance, builds the language font table and
 * initialises user data and config, and start-up may show an exit-only alert after a signature
 * check. Each frame it updates DataManager and maps the Escape key to closing a window or to a
 * scene-specific back action. It also runs the screenshot sequence raised by Ego's capture events
 * and wraps the scene switch, twirl, blur and camera-size tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EgoEventId;
using LLH.Inde.SDK.Android;
using UnityEngine;

/// <summary>
/// 关卡反馈给关卡控制器数值类
/// </summary>
public class ObjectControl : EgoModule
{
	public static ObjectControl instance;

	public UICamera uiCamera;
	public Camera mainCamera;
	public Messages message;
	public GameObject touchEffectLayer;
	public SceneControll mainControl;
	public TweenOrthoSize tweenCameraSize;
	public TweenTwirl tweenTwirl;
	public SceneSwitchEffect sceneSwitchEffect;

	private const float PRESSURE_MAX = 4f;

	[Serializable]
	public class FontData
	{
		public LanguageId languageId;
		public Font font;
		public UIFont uiFont;
	}
	private Dictionary<LanguageId, FontData> fontDatas = new Dictionary<LanguageId, FontData>();
	public FontData defaultFontData;
	public FontData[] otherFontDatas;

	protected override void OnInitHandle()
	{
		base.OnInitHandle();
		instance = this;
		InitFontData ();
		UserData.Init();
		ConfigManager.Init ();
		if (FenvebexHelper.NeedReadRemoteConfig)
		{
			StartCoroutine(FenvebexHelper.ReadRemoteConfig());
		}
	}

	protected override void OnStart()
	{
		base.OnStart ();
		//校验应用渠道的签名是否正确
		bool needCheck = true;
		string platform = FenvebexHelper.GetPlatformType();
		// Listed platforms skip the signature check; any other platform is checked against the
		// serialized hashCode.
		switch (platform)
		{
		case "google":
		case "google_inapp":
		case "tt":
		case "baidu":
		case "qihoo":
		case "guopan":
		case "xiaomi":
		case "bilibili":
		case "bilibili_prepay":
		case "uc_prepay":
			needCheck = false;
			break;
		}
		Debug.Log ("CheckSignature:[" + needCheck + "]  ==platform:[" + platform + "]");
		if (needCheck && !AndroidUtil.CheckSignatures(hashCode))
		{
			// All three alert callbacks exit, so a failed check always ends the app.
			AlertWindow.Show(DialogId.SignatureError, delegate() {
				ConfirmExit();
			}, delegate() {
				ConfirmExit();
			}, delegate() {
				ConfirmExit();
			});
		}
	}

	public int hashCode;

	private void InitFontData()
	{
		// Only otherFontDatas enter the table, where the first entry for a language wins and later
		// duplicates are logged. defaultFontData stays out of the table and serves as the fallback
		// in GetFontData.
		for (int i = 0, length = otherFontDatas.Length; i < length; i++)
		{
			FontData data = otherFontDatas[i];
			if (!fontDatas.ContainsKey(data.languageId))
			{
				fontDatas.Add(data.languageId, data);
			}
			else
			{
				Debug.LogError("Font重复!");
			}
		}
	}
    #region 按键点击返回键响应
	void Update()
	{
		DataManager.Update ();
		Check3DTouch();
		//返回键按下
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// An open window takes the Escape press first, so a scene's back action runs only when
			// no window is open.
			if (GUIControl.currentWindow != ScreenName.None)
			{
				GUIControl.CurrentWindow.BackScreen();
			}
			else
			{
				switch (GUIControl.currentScene)
				{
				case ScreenName.Menu:
					// The exit alert is shown only when CheckFenvebexExit returns false.
					if (!FenvebexHelper.CheckFenvebexExit())
					{
						ShowExitAlert();
					}
					break;
				case ScreenName.Game:
					AlertWindow.Show(DialogId.backMenuAlert, delegate()
					{
						ConfirmBackToMenu();
					});
					break;
				case ScreenName.Option:
				case ScreenName.About:
				case ScreenName.Trophy:
					BackToMain();
					break;
				default:
					GUIControl.CurrentScene.BackScreen ();
					break;
				}
			}
        }
	}

    //显示退出菜单
    void ShowExitAlert()
    {
		AlertWindow.Show(DialogId.exitAlert, delegate()
		{
			ConfirmExit();
		});
    }
    #endregion

	//检查3dTouch
	private void Check3DTouch()
	{
	}

	//3D按压功能
	private void DoBy3DTouch()
	{
		if (GUIControl.currentScene != ScreenName.Game)
			return;

		if (GUIControl.currentWindow != ScreenName.None)
			return;

		if (GuideManager.Instance != null && GuideManager.Instance.InGuide)
			return;

		GUIControl.OpenWindow(ScreenName.Notebook);
	}

	//按钮点击
	private void ConfirmBackToMenu()
	{
		message.GotoMainScene();
	}

	//确认退出
	private void ConfirmExit()
	{
		EgoTool.Quit();
	}

	//返回主界面界面？
	private void BackToMain()
	{
		mainControl.Show ();
	}

	public void Clean()
	{
		if (EgoManager.Current == null)
			return;

		// Restores the orthographic size that fixCamera computed, undoing any SwitchCameraSize
		// tween result.
		if (EgoManager.Current.fixCamera.IsInit)
		{
			mainCamera.orthographicSize = EgoManager.Current.fixCamera.CameraSize;
		}
	}

	public void SwitchCameraSize(float fromPercent, float toPercent)
	{
		if (EgoManager.Current == null)
			return;

		if (!EgoManager.Current.fixCamera.IsInit)
			return;

		float cameraSize = EgoManager.Current.fixCamera.CameraSize;
		// The percents scale the fixed camera size: with a size of 5, from 1 and to 1.2, the tween
		// runs from 5 to 6. A zero percent skips the tween.
		if (fromPercent == 0 || toPercent == 0)
			return;

		tweenCameraSize.enabled = false;
		tweenCameraSize.from = cameraSize * fromPercent;
		tweenCameraSize.to = cameraSize * toPercent;
		EgoTool.ReplayUITweener (tweenCameraSize, true);
	}

	public void ShowSceneSwitchEffect(float duration, bool lightToDark, Action finishHandle)
	{
		ShowSceneSwitchEffect (duration, lightToDark, false, finishHandle);
	}

	public void ShowSceneSwitchEffect(float duration, bool lightToDark, bool strong, Action finishHandle)
	{
		// sceneSwitchEffect is one shared component, so a non-strong call returns here before it
		// can change the duration or direction of a running effect.
		if (EffectManager.IsRunning && !strong)
			return;

		sceneSwitchEffect.effectDuration = duration;
		sceneSwitchEffect.toDark = lightToDark;

		EffectManager.Play (sceneSwitchEffect, strong, finishHandle);
	}

	public void ShowTwirlEffect(float fromAnger, float toAnger, Action finish)
	{
		// The twirl effect stays enabled after the tween ends until CloseTwirl runs, and
		// IsTwirlEnable reads that flag.
		tweenTwirl.twirlEffect.enabled = true;
		tweenTwirl.enabled = false;
		tweenTwirl.fromAngle = fromAnger;
		tweenTwirl.toAngle = toAnger;
		tweenTwirl.SetOnFinished (delegate {
			if (finish != null)
			{
				finish();
			}
		});
		EgoTool.ReplayUITweener (tweenTwirl, true);

	}

	public bool IsTwirlEnable()
	{
		return tweenTwirl.twirlEffect.enabled;
	}

	public void CloseTwirl()
	{
		tweenTwirl.twirlEffect.enabled = false;
	}

	public UnityStandardAssets.ImageEffects.BlurOptimized blurEffect;
	public void SetBlur(bool blur)
	{
		SetBlur (blur, 0.1f);
	}
	public void SetBlur(bool blur, float blurSize)
	{
		blurEffect.enabled = blur;
		blurEffect.blurSize = blurSize;
	}

	public static void CheckFont(UILabel label)
	{
		if (instance == null)
			return;
		UIFont font = instance.GetUIFontByLanguage (UserData.CurrentLanguage);
		// With no font data for the language and no default, the label is left as it is.
		if (font == null)
			return;
		if (label.bitmapFont != font)
		{
			label.bitmapFont = font;
		}
	}

	public static void CheckFont(TextMesh label)
	{
		if (instance == null)
			return;
		Font font = instance.GetFontByLanguage (UserData.CurrentLanguage);
		if (font == null)
			return;
		if (label.font != font)
		{
			label.font = font;
			MeshRenderer render = label.GetComponent<MeshRenderer>();
			if (render != null)
			{
				// A TextMesh draws with its renderer's material, so the material is replaced to
				// match the new font.
				render.materials = new Material[]{ font.material };
			}
		}
	}

	public Font GetFontByLanguage(LanguageId languageId)
	{
		FontData data = GetFontData (languageId);
		if (data != null)
		{
			return data.font;
		}
		return null;
	}

	public UIFont GetUIFontByLanguage(LanguageId languageId)
	{
		FontData data = GetFontData (languageId);
		if (data != null)
		{
			return data.uiFont;
		}
		return null;
	}

	public FontData GetFontData(LanguageId languageId)
	{
		if (fontDatas.ContainsKey (languageId))
			return fontDatas [languageId];

		return defaultFontData;
	}

	public bool MouseEnable
	{
		// The mouse and touch switches map straight onto the NGUI camera's flags.
		get{ return uiCamera.useMouse; }
		set{ uiCamera.useMouse = value; }
	}
	public bool TouchEnable
	{
		get{ return uiCamera.useTouch; }
		set{ uiCamera.useTouch = value; }
	}

	#region 场景之前的转换
	void OnCaptureStartHandle ()
	{
		// Corner UI and the touch layer are hidden without transition effects so they are absent
		// from the screenshot.
		Ego.ShowTopRight(false, false);
		Ego.ShowBottomRight(false, false);
		Ego.ShowTopLeft (false, false);
		touchEffectLayer.SetActive (false);
	}

	void OnCaptureHandle ()
	{
		Capture();
	}

	void OnCaptureEndHandle ()
	{
		Ego.ShowTopRight(true, false);
		Ego.ShowBottomRight(true, false);
		Ego.ShowTopLeft (true, false);
		touchEffectLayer.SetActive (true);

		GUIControl.OpenWindow(ScreenName.Capture);
	}

	//开始截图
	void Capture()
	{
		StartCoroutine(CaptureOnce());
	}

	//单次截图
	private IEnumerator CaptureOnce()
	{
		// Waits 0.3 seconds, then for the end of the frame, so the full frame with the UI hidden
		// is rendered before the screen is read.
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForEndOfFrame();
		Texture2D text = EgoTool.CaptureScreenshot(new Rect(0, 0, Screen.width, Screen.height));
		CaptureManager.AddTexture(text);

		// CaptureEnd restores the UI and opens the capture window through OnCaptureEndHandle.
		Ego.CaptureEnd();
	}
	#endregion

	protected override void OnEnable()
	{
		base.OnEnable();
		// The capture handlers are attached only while this component is enabled.
		Ego.On_OnCaptureStartHandle += OnCaptureStartHandle;
		Ego.On_OnCaptureHandle += OnCaptureHandle;
		Ego.On_OnCaptureEndHandle += OnCaptureEndHandle;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Ego.On_OnCaptureStartHandle -= OnCaptureStartHandle;
		Ego.On_OnCaptureHandle -= OnCaptureHandle;
		Ego.On_OnCaptureEndHandle -= OnCaptureEndHandle;
	}
}
