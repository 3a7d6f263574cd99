// The game's "MainScene": EgoManager (kept across level loads) holding the cameras, the NGUI root with every
// screen and window, the modules and the prefabs, wired as the scene's inspector would wire them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using static LogoScenes;
using static Placeholders;

/// <summary>
/// Builds the game's main scene as a single "EgoManager" root that starts inactive, so that no
/// component wakes before it is wired. Build creates the cameras and the NGUI root, the dark and
/// fade prefabs, every UI scene and window, two notice panels and the modules, and stores each in
/// an EgoManager field. It activates the root only as its last step. Each screen helper returns the
/// component that EgoManager's arrays hold, and buttons are wired through EventDelegate with a
/// target and a method name. Host registers Build under "MainScene" and drives the finished objects
/// by name through Host.Click.
/// </summary>
public static class MainScene
{
	/// <summary>The ids of the product table (src/Resources/Config/product.txt).</summary>
	internal static readonly string[] ProductIds = { "1001", "1002", "1003", "1004" };

	/// <summary>
	/// The order matters: everything is created under the inactive root and assigned to the manager
	/// first, and only the final SetActive lets Awake run, with every field already set.
	/// </summary>
	public static void Build ()
	{
		// Root from LogoScenes returns the object already deactivated, so every child added below
		// is inactive in the hierarchy until the end of Build.
		GameObject root = Root ("EgoManager");
		Transform rt = root.transform;
		EgoManager manager = root.AddComponent<EgoManager> ();
		// Host.Booted treats the boot as finished only once GUIControl's current scene is no
		// longer this first scene, Login.
		manager.firstScene = ScreenName.Login;
		manager.mainScene = ScreenName.Menu;
		manager.gameScene = ScreenName.Game;

		GameObject camGo = Child (rt, "Main Camera");
		Camera mainCam = MainCamera (camGo);
		// This event camera's receiver mask equals the main camera's culling mask, which is
		// everything but the UI layer, so world objects get NGUI events while the UI root's own
		// camera handles only the UI layer.
		camGo.AddComponent<UICamera> ().eventReceiverMask = mainCam.cullingMask;
		manager.fixCamera = camGo.AddComponent<FixCamera> ();
		manager.bgmSource = Child<AudioSource> (rt, "BGM");
		manager.bgmSource.loop = true;

		GameObject uiRoot = Child (rt, "UI Root");
		UICamera uiCamera = NGUIRoot (uiRoot);
		Transform ui = uiRoot.transform;
		// A single AutoFixUIRoot is shared by the manager and the NGUIRoot component.
		manager.fixUIRoot = uiRoot.AddComponent<AutoFixUIRoot> ();
		uiRoot.AddComponent<NGUIRoot> ().fixRoot = manager.fixUIRoot;
		manager.uiParent = ui;
		manager.nguiCamera = uiCamera;

		manager.darkPrefab = DarkPrefab ();
		manager.camreaFadePrefab = FadePrefab ();
		// Nothing is added to this prefab here; it is only created under its name.
		manager.fingerGesturesPrefab = EngineHost.CreatePrefab ("FingerGestures");

		// Five UI scenes and seven windows; Build creates each screen through Screen<T>, which
		// gives it its screenName and panel.
		manager.scenes = new EgoScene[] { Login (ui), Menu (ui), Option (ui), Game (ui), Intro (ui) };
		manager.windows = new EgoWindow[] { Alert (ui), Hint (ui), Shop (ui), Trial (ui), Map (ui), Notebook (ui), Capture (ui) };
		// The message board and the dialog bubble are in neither array; they sit under the UI root
		// on their own panels.
		Board (ui);
		Bubble (ui);
		// Only ObjectControl and LevelControl go into extraModules, the list that Host prints when
		// EgoManager reports it is ready; GuideManager and AudioSystem sit under "Modules" as well
		// but are not in it.
		manager.extraModules = Modules (rt, mainCam, uiCamera, ui);
		Child<CopyrightProtection> (rt, "CopyrightProtection");
		// Activating the root wakes the whole hierarchy at once, with every reference above
		// already assigned.
		root.SetActive (true);
	}

	// ---- modules ----

	static EgoModule[] Modules (Transform rt, Camera mainCam, UICamera uiCamera, Transform ui)
	{
		// All module objects hang under one "Modules" child of the manager root.
		Transform modules = Child (rt, "Modules").transform;
		Child<GuideManager> (modules, "GuideManager");
		AudioSystem audio = Child<AudioSystem> (modules, "AudioSystem");
		// A parameter and a blank placeholder clip (no art here) for each id, at the index AudioSystem reads it by.
		foreach (AudioId id in Enum.GetValues (typeof (AudioId))) {
			// None gets no entry, so both lists have one entry per remaining value, in the
			// ascending order that Enum.GetValues returns.
			if (id == AudioId.None) continue;
			audio.audioParams.Add (new AudioParam { name = id.ToString () });
			// Each clip is named after its id and lasts one second.
			audio.audios.Add (new AudioClip (id.ToString (), 1f));
		}

		ObjectControl objects = Child<ObjectControl> (modules, "ObjectControl");
		objects.uiCamera = uiCamera;
		objects.mainCamera = mainCam;
		GameObject camGo = mainCam.gameObject;
		// The camera effects live on the main camera itself; each one is disabled so it does
		// nothing until ObjectControl turns it on.
		objects.tweenCameraSize = camGo.AddComponent<TweenOrthoSize> ();
		objects.tweenCameraSize.enabled = false;
		objects.tweenTwirl = camGo.AddComponent<TweenTwirl> ();
		objects.tweenTwirl.enabled = false;
		// The Twirl effect is reached through tweenTwirl and starts disabled like the tween that
		// drives it.
		objects.tweenTwirl.twirlEffect = camGo.AddComponent<Twirl> ();
		objects.tweenTwirl.twirlEffect.enabled = false;
		objects.blurEffect = camGo.AddComponent<BlurOptimized> ();
		objects.blurEffect.enabled = false;
		// The "BackToMain" control targets the Menu scene.
		objects.mainControl = Child<SceneControll> (modules, "BackToMain");
		objects.mainControl.sceneName = ScreenName.Menu;
		// The switch effect is placed under the UI root rather than under "Modules".
		objects.sceneSwitchEffect = Child<SceneSwitchEffect> (ui, "SceneSwitchEffect");
		objects.defaultFontData.uiFont = Child<UIFont> (modules, "FontDefault");
		// Only Chinese gets its own font entry; every other language has only the default font
		// here.
		objects.otherFontDatas = new[] { new ObjectControl.FontData { languageId = LanguageId.Chinese, uiFont = Child<UIFont> (modules, "FontChinese") } };
		Fill (objects);

		LevelControl levels = Child<LevelControl> (modules, "LevelControl");
		// LevelControl's wave sound loops on its own AudioSource, apart from the manager's BGM
		// source.
		levels.waveSource = Child<AudioSource> (modules, "WaveAudio");
		levels.waveSource.loop = true;
		levels.waveSource.clip = new AudioClip ("Waves", 1f);
		return new EgoModule[] { objects, levels };
	}

	// ---- prefabs ----

	static GameObject DarkPrefab ()
	{
		GameObject go = EngineHost.CreatePrefab ("Dark");
		go.layer = UILayer;
		DarkModal dark = go.AddComponent<DarkModal> ();
		dark.panel = go.AddComponent<UIPanel> ();
		// The dark sprite is 1930 by 1090, 10 UI pixels larger than the 1920 by 1080 screen in
		// each direction, so it covers the edges; alpha 0.6 dims what lies beneath it.
		dark.darkSp = Clickable (go.transform, "DarkSprite", Vector3.zero, 1930, 1090, 0).GetComponent<UISprite> ();
		dark.darkSp.color = new Color (0f, 0f, 0f, 0.6f);
		return go;
	}

	static GameObject FadePrefab ()
	{
		GameObject go = EngineHost.CreatePrefab ("CameraFade");
		go.layer = UILayer;
		go.AddComponent<UIPanel> ().depth = 100;
		UISprite sprite = go.AddComponent<UISprite> ();
		sprite.width = 1920;
		sprite.height = 1080;
		// Unlike LogoScenes.Fade, whose sprite is opaque black, this fade prefab starts fully
		// transparent.
		sprite.color = new Color (0f, 0f, 0f, 0f);
		go.AddComponent<CameraFade> ();
		return go;
	}

	/// <summary>
	/// Creates a named prefab on the UI layer with one component T, then passes that component to
	/// Fill.
	/// </summary>
	static GameObject Prefab<T> (string name) where T : Component
	{
		GameObject go = EngineHost.CreatePrefab (name);
		go.layer = UILayer;
		Fill (go.AddComponent<T> ());
		return go;
	}

	// ---- screens ----

	/// <summary>A scene draws on its own panel; a window's content sits on its child panel, which the dark overlay goes under.</summary>
	static T Screen<T> (Transform ui, ScreenName screenName, int depth, out Transform content) where T : EgoScreen
	{
		// Scenes get depth 0; window depths are Hint, Map, Notebook and Capture 20, Shop 30, Trial
		// 40 and Alert 50, so a later window draws over an earlier one, under the dialog bubble at
		// 60, the message board at 80 and fades at 100.
		GameObject go = Child (ui, screenName.ToString ());
		T screen = go.AddComponent<T> ();
		screen.screenName = screenName;
		if (screen is EgoWindow window) {
			// A window keeps its content on the child "Panel", so the window object itself has no
			// panel of its own.
			window.child = Child (go.transform, "Panel");
			window.child.AddComponent<UIPanel> ().depth = depth;
			content = window.child.transform;
		} else {
			go.AddComponent<UIPanel> ().depth = depth;
			content = go.transform;
		}
		return screen;
	}

	static EgoScene Login (Transform ui)
	{
		LoginScene login = Screen<LoginScene> (ui, ScreenName.Login, 0, out Transform c);
		login.loginUI = Child (c, "LoginUI");
		// Host's "click LoginBtn" presses this button through GameObject.Find, which finds it only
		// while it is active.
		Button (login.loginUI.transform, "LoginBtn", new Vector3 (0, -300, 0), login, "ClickLogin", DialogId.loginUILoginDesc);
		return login;
	}

	static EgoScene Menu (Transform ui)
	{
		MenuScene menu = Screen<MenuScene> (ui, ScreenName.Menu, 0, out Transform c);
		Label (c, "Title", DialogId.menuTitle, new Vector3 (0, 350, 0));
		Button (c, "NewGameBtn", new Vector3 (0, 100, 0), menu, "StartGame", DialogId.newBtn);
		// The continue button is the only menu button kept in a MenuScene field.
		menu.continueBtn = Button (c, "ContinueBtn", new Vector3 (0, -20, 0), menu, "ContinueGame", DialogId.continueBtn);
		ScreenButton (c, "OptionBtn", new Vector3 (0, -140, 0), ScreenName.Option, DialogId.optionBtn);
		menu.gotoLevel = Child<GotoLevel> (c, "GotoLevel");
		menu.bird = Child<UISprite> (c, "Bird", new Vector3 (-600, 300, 0)).gameObject;
		return menu;
	}

	/// <summary>A button with a SceneControll that changes the UI to another scene.</summary>
	static UIButton ScreenButton (Transform parent, string name, Vector3 pos, ScreenName scene, DialogId caption)
	{
		// No target is passed to Button; the click goes instead to the SceneControll added next,
		// which shows the given scene.
		UIButton button = Button (parent, name, pos, null, null, caption);
		SceneControll control = button.gameObject.AddComponent<SceneControll> ();
		control.sceneName = scene;
		button.onClick.Add (new EventDelegate (control, "Show"));
		return button;
	}

	static EgoScene Option (Transform ui)
	{
		OptionScene option = Screen<OptionScene> (ui, ScreenName.Option, 0, out Transform c);
		// The back button returns to Menu and is given DialogId.none.
		ScreenButton (c, "OptionBackBtn", new Vector3 (-800, 420, 0), ScreenName.Menu, DialogId.none);
		Label (c, "OptionTitle", DialogId.optionBtn, new Vector3 (0, 420, 0));
		option.musicSlider = Slider (c, "MusicSlider", new Vector3 (0, 250, 0));
		option.audioSlider = Slider (c, "SoundSlider", new Vector3 (0, 130, 0));
		option.languages = new[] { LanguageId.English, LanguageId.Chinese };
		option.languageItems = new LanguageItem[option.languages.Length];
		option.iconItems = new GameObject[option.languages.Length];
		for (int i = 0; i < option.languages.Length; i++) {
			string name = option.languages[i].ToString ();
			// x = -150 + 300 * i puts English at -150 and Chinese at 150.
			Vector3 pos = new Vector3 (-150 + 300 * i, -50, 0);
			LanguageItem item = Clickable (c, "Language" + name, pos).AddComponent<LanguageItem> ();
			item.optionObj = option.gameObject;
			item.gameObject.AddComponent<UIButton> ().onClick.Add (new EventDelegate (item, "OnClickItem"));
			option.languageItems[i] = item;
			// The icons share the position (0, 380), one per language.
			option.iconItems[i] = Child<UISprite> (c, "Icon" + name, new Vector3 (0, 380, 0)).gameObject;
		}
		option.selectIcon = Child<SpriteRenderer> (c, "SelectIcon");
		option.btnGrid = Child<UIGrid> (c, "BtnGrid", new Vector3 (-150, -250, 0));
		// A cell width of 300 spaces the two grid buttons 300 UI pixels apart.
		option.btnGrid.cellWidth = 300;
		option.redeemBtn = Button (option.btnGrid.transform, "RedeemBtn", Vector3.zero, option, "OnClickRedeemBtn").gameObject;
		option.linkPhoneBtn = Button (option.btnGrid.transform, "LinkPhoneBtn", Vector3.zero, option, "OnClickLinkBtn").gameObject;
		return option;
	}

	static EgoUISlider Slider (Transform parent, string name, Vector3 pos)
	{
		EgoUISlider slider = Clickable (parent, name, pos, 440, 60).AddComponent<EgoUISlider> ();
		// The thumb travels from -200 to 200, which keeps it 20 pixels inside each end of the
		// 440-pixel track.
		slider.fromPos = new Vector3 (-200, 0, 0);
		slider.toPos = new Vector3 (200, 0, 0);
		slider.thumb = Child<UISprite> (slider.transform, "Thumb").transform;
		return slider;
	}

	static EgoScene Game (Transform ui)
	{
		GameScene game = Screen<GameScene> (ui, ScreenName.Game, 0, out Transform c);
		game.topLeftEffect = Corner (c, "TopLeft", new Vector3 (-860, 440, 0));
		game.topRightEffect = Corner (c, "TopRight", new Vector3 (800, 440, 0));
		game.bottomRightEffect = Corner (c, "BottomRight", new Vector3 (700, -400, 0));

		Transform topRight = game.topRightEffect.transform;
		// The menu button sits at the origin of the top-right corner, and the grid starts 120
		// pixels below it.
		game.switchBtn = Button (topRight, "GameMenuBtn", Vector3.zero, game, "ClickSwitchBtn").gameObject;
		game.btnGrid = Child<UIGrid> (topRight, "GameBtnGrid", new Vector3 (0, -120, 0));
		game.btnGrid.arrangement = UIGrid.Arrangement.Vertical;
		game.btnGrid.cellHeight = 110;
		// The guide steps chain from Hint (11, next 9) to Paint (9, next 10) to Map (10, next 0);
		// Capture has 0, so it gets no GuideStep.
		game.paintBtn = MenuBtn (game, "PaintBtn", null, null, 9, 10);
		WindowButton (game.paintBtn, ScreenName.Notebook);
		game.hintBtn = MenuBtn (game, "HintBtn", game, "ClickHintBtn", 11, 9);
		// This is never null, because the hint button's guide step, 11, is above 0.
		game.hintGuideStep = game.hintBtn.GetComponent<GuideStep> ();
		game.captureBtn = MenuBtn (game, "CaptureBtn", game, "ClickCaptureBtn", 0, 0);
		GameObject mapBtn = MenuBtn (game, "MapBtn", null, null, 10, 0);
		WindowButton (mapBtn, ScreenName.Map);
		// includeInactive must be true, because the whole hierarchy is still inactive while Build
		// runs.
		game.menuBtns = game.btnGrid.GetComponentsInChildren<GameMenuBtn> (true);

		PropUI prop = Child<PropUI> (game.bottomRightEffect.transform, "PropUI");
		game.propUI = prop.gameObject;
		prop.widget = prop.gameObject.AddComponent<UIWidget> ();
		GameObject bg = Clickable (prop.transform, "PropBg", Vector3.zero, 160, 160);
		prop.bgToggle = bg.AddComponent<UIToggle> ();
		// Toggling the prop background calls the PropUI's SelectedChange.
		prop.bgToggle.onChange.Add (new EventDelegate (prop, "SelectedChange"));
		prop.bgBtn = bg.AddComponent<UIButton> ();
		prop.leftBtn = Button (prop.transform, "PropLeftBtn", new Vector3 (-130, 0, 0), prop, "MoveLeft");
		prop.rightBtn = Button (prop.transform, "PropRightBtn", new Vector3 (130, 0, 0), prop, "MoveRight");
		Fill (prop);
		return game;
	}

	static BaseEffect Corner (Transform parent, string name, Vector3 pos)
	{
		BaseEffect effect = Child<BaseEffect> (parent, name, pos);
		// Each corner effect acts on its own GameObject.
		effect.target = effect.gameObject;
		return effect;
	}

	/// <summary>One of the HUD buttons that slide out of the menu button; guideStep 0 has no guide step.</summary>
	static GameObject MenuBtn (GameScene game, string name, MonoBehaviour target, string method, int guideStep, int nextStep)
	{
		UIButton button = Button (game.btnGrid.transform, name, Vector3.zero, target, method);
		GameObject go = button.gameObject;
		GameMenuBtn menuBtn = go.AddComponent<GameMenuBtn> ();
		menuBtn.tweenPos = go.AddComponent<TweenPosition> ();
		// Collapsed, the buttons sit shrunk to nothing under the menu button.
		menuBtn.tweenPos.from = game.switchBtn.transform.localPosition - game.btnGrid.transform.localPosition;
		menuBtn.tweenScale = go.AddComponent<TweenScale> ();
		menuBtn.tweenScale.from = Vector3.zero;
		menuBtn.tweenScale.to = Vector3.one;
		// Scale starts at zero to match tweenScale.from, so a collapsed button is invisible before
		// any tween plays.
		go.transform.localScale = Vector3.zero;
		menuBtn.tweenPos.duration = menuBtn.tweenScale.duration = 0.2f;
		// Both tweens are disabled so neither plays on wake; the UIPlayTween on the same object is
		// added for them.
		menuBtn.tweenPos.enabled = menuBtn.tweenScale.enabled = false;
		menuBtn.playTween = go.AddComponent<UIPlayTween> ();
		if (guideStep > 0) {
			GuideStep step = go.AddComponent<GuideStep> ();
			step.guideParam.step = guideStep;
			step.guideParam.nextStep = nextStep;
			// The guide tip sits 200 pixels to the left of its button and starts hidden.
			step.tip = Child (go.transform, "GuideTip", new Vector3 (-200, 0, 0));
			step.tip.SetActive (false);
			step.tipLabel = Label (step.tip.transform, "GuideTipLabel", DialogId.none);
		}
		return go;
	}

	static void WindowButton (GameObject button, ScreenName window)
	{
		WindowControll control = button.AddComponent<WindowControll> ();
		control.windowName = window;
		// A click opens the named window through the WindowControll's Show.
		button.GetComponent<UIButton> ().onClick.Add (new EventDelegate (control, "Show"));
	}

	static EgoScene Intro (Transform ui)
	{
		IntroScene intro = Screen<IntroScene> (ui, ScreenName.Intro, 0, out Transform c);
		UISprite sprite = intro.gameObject.AddComponent<UISprite> ();
		sprite.width = 1920;
		sprite.height = 1080;
		intro.gameObject.AddComponent<BoxCollider> ();
		// The full-screen sprite sizes the box collider to 1920 by 1080, so a tap anywhere on the
		// intro hits it.
		sprite.ResizeCollider ();
		Label (c, "IntroContent", DialogId.introContent);
		return intro;
	}

	// ---- windows ----

	static EgoWindow Alert (Transform ui)
	{
		AlertWindow alert = Screen<AlertWindow> (ui, ScreenName.Alert, 50, out Transform c);
		alert.descLabel = Label (c, "AlertDesc", DialogId.none, new Vector3 (0, 80, 0));
		Button (c, "AlertConfirmBtn", new Vector3 (-150, -100, 0), alert, "ConfirmHandle", DialogId.confirmBtn);
		Button (c, "AlertCancelBtn", new Vector3 (150, -100, 0), alert, "CancleHandle", DialogId.cancelBtn);
		Button (c, "AlertCloseBtn", new Vector3 (400, 250, 0), alert, "CloseScreen");
		return alert;
	}

	static EgoWindow Hint (Transform ui)
	{
		HintWindow hint = Screen<HintWindow> (ui, ScreenName.Hint, 20, out Transform c);
		Button (c, "HintCloseBtn", new Vector3 (800, 420, 0), hint, "BackScreen");
		Button (c, "HintTabGameBtn", new Vector3 (-700, 200, 0), hint, "ClickTabGameBtn", DialogId.tabGameBtn_hint);
		Button (c, "HintTabPropBtn", new Vector3 (-700, 80, 0), hint, "ClickTabPropBtn", DialogId.tabPropBtn_hint);
		Button (c, "HintBuyBtn", new Vector3 (600, -400, 0), hint, "ClickBuyBtn", DialogId.buyBtn_hint);
		// Both view labels are found with includeInactive true, since nothing under the root is
		// active yet.
		hint.freeViewBtnLabel = Button (c, "HintFreeViewBtn", new Vector3 (-150, -300, 0), hint, "ClickFreeViewBtn", DialogId.freeViewBtn_hint).GetComponentInChildren<SceneLabel> (true);
		hint.payViewBtnLabel = Button (c, "HintPayViewBtn", new Vector3 (150, -300, 0), hint, "ClickPayViewBtn", DialogId.payViewBtn_hint).GetComponentInChildren<SceneLabel> (true);
		hint.skipObj = Button (c, "HintSkipBtn", new Vector3 (400, -300, 0), hint, "ClickSkipBtn", DialogId.hintSkipBtn).gameObject;
		Button (c, "HintCloseAnswerBtn", new Vector3 (400, 300, 0), hint, "ClickCloseAnswerBtn");
		Button (c, "HintPropLeftBtn", new Vector3 (-400, 0, 0), hint, "ClickPropLeftBtn");
		Button (c, "HintPropRightBtn", new Vector3 (400, 0, 0), hint, "ClickPropRightBtn");
		hint.propView = Child<HintPropView> (c, "HintPropView");
		// The prop item and coin templates are prefabs made through Prefab<T>, so they do not sit
		// in the UI hierarchy.
		hint.propView.propItemPrefab = Prefab<HintPropItem> ("HintPropItem");
		hint.coinPrefab = Prefab<HintCoinItem> ("HintCoin");
		Fill (hint.propView);
		Fill (hint, c);
		return hint;
	}

	static EgoWindow Shop (Transform ui)
	{
		ShopWindow shop = Screen<ShopWindow> (ui, ScreenName.Shop, 30, out Transform c);
		Button (c, "ShopCloseBtn", new Vector3 (800, 420, 0), shop, "BackScreen");
		Label (c, "ShopTitle", DialogId.shopTitle, new Vector3 (0, 420, 0));
		// The shop shares ProductIds with the tester scene; there is one ShopItem for each id.
		shop.productIds = ProductIds;
		shop.itemContent = Child (c, "ShopItems");
		shop.grid = Child<UIGrid> (shop.itemContent.transform, "ShopGrid", new Vector3 (-600, 0, 0));
		shop.grid.cellWidth = 400;
		shop.shopItems = new ShopItem[shop.productIds.Length];
		for (int i = 0; i < shop.shopItems.Length; i++) {
			ShopItem item = Child<ShopItem> (shop.grid.transform, "ShopItem" + (i + 1));
			// Buttons are numbered from 1, ShopBuyBtn1 to ShopBuyBtn4, so that Host's click
			// command can tell them apart by name.
			Button (item.transform, "ShopBuyBtn" + (i + 1), new Vector3 (0, -150, 0), item, "ClickBuyBtn", DialogId.shopBuyBtn);
			item.tagObj = Label (item.transform, "Tag", DialogId.priceWorthTag, new Vector3 (0, 150, 0)).gameObject;
			Fill (item);
			shop.shopItems[i] = item;
		}
		shop.descContent = Child (c, "ShopDesc");
		Fill (shop, c);
		return shop;
	}

	static EgoWindow Trial (Transform ui)
	{
		TrailEndWindow trial = Screen<TrailEndWindow> (ui, ScreenName.Trial, 40, out Transform c);
		Button (c, "TrialConfirmBtn", new Vector3 (-150, -200, 0), trial, "ClickConfirmBtn", DialogId.unlockBtn_trail);
		Button (c, "TrialCancelBtn", new Vector3 (150, -200, 0), trial, "ClickCancelBtn", DialogId.cancelBtn_trail);
		Fill (trial, c);
		return trial;
	}

	static EgoWindow Map (Transform ui)
	{
		MapWindow map = Screen<MapWindow> (ui, ScreenName.Map, 20, out Transform c);
		Button (c, "MapCloseBtn", new Vector3 (800, 420, 0), map, "BackScreen");
		// The modern points are three fixed levels; the ancient points come from
		// Config.ancientLevels.
		map.modernParent = Anchors (c, "ModernPoints", new[] { Config.TeachLevel, Config.FIRST_LEVEL, Config.RocketTopLevel });
		map.ancientParent = Anchors (c, "AncientPoints", Config.ancientLevels);
		Fill (map, c);
		return map;
	}

	/// <summary>The map's points: one child per level, named by its point (Config.ExchangeLevelPoint), along a line.</summary>
	static Transform Anchors (Transform parent, string name, string[] points)
	{
		Transform t = Child (parent, name).transform;
		// x = -700 + 100 * i places the first three points at -700, -600 and -500.
		for (int i = 0; i < points.Length; i++) Child (t, Config.ExchangeLevelPoint (points[i]), new Vector3 (-700 + 100 * i, 0, 0));
		return t;
	}

	static EgoWindow Notebook (Transform ui)
	{
		NotebookWindow notebook = Screen<NotebookWindow> (ui, ScreenName.Notebook, 20, out Transform c);
		Button (c, "NotebookCloseBtn", new Vector3 (800, 420, 0), notebook, "BackScreen");
		// The drawing surface is 1600 by 900 and carries both the UITexture and the Painter.
		GameObject paper = Clickable (c, "Painter", Vector3.zero, 1600, 900, 0);
		paper.AddComponent<UITexture> ();
		Painter painter = paper.AddComponent<Painter> ();
		notebook.painter = painter;
		Button (c, "NotebookCleanBtn", new Vector3 (800, -420, 0), painter, "ClickCleanDraw");
		painter.penBtn = Toggle (c, "PenBtn", new Vector3 (-800, 300, 0), painter, "ToolChanged", 1);
		// The pen and the eraser share toggle group 1, so turning the eraser on turns the pen off,
		// and the pen's ToolChanged handler runs for both changes.
		Toggle (c, "EraserBtn", new Vector3 (-800, 180, 0), null, null, 1);
		// White paper, a black pen; the eraser paints paper white (its default colour).
		painter.baseTex = new Texture2D (8, 8) { name = "Paper" };
		// An 8 by 8 texture needs 64 pixels, and every one is set to white.
		painter.baseTex.SetPixels (Array.ConvertAll (new Color[64], _ => Color.white));
		painter.brushColor = Color.black;
		painter.pageTabGrid = Child<UITable> (c, "PageTabs", new Vector3 (-400, 480, 0));
		painter.pageToggles = new UIToggle[3];
		for (int i = 0; i < painter.pageToggles.Length; i++)
			painter.pageToggles[i] = Toggle (painter.pageTabGrid.transform, "PageTab" + (i + 1), Vector3.zero, painter, "PageChanged", 2);
		// The three page tabs share group 2, and only the first starts selected.
		painter.pageToggles[0].startsActive = true;
		Fill (painter, c);
		return notebook;
	}

	static UIToggle Toggle (Transform parent, string name, Vector3 pos, MonoBehaviour target, string method, int group)
	{
		UIToggle toggle = Clickable (parent, name, pos, 100, 100).AddComponent<UIToggle> ();
		toggle.group = group;
		// A null target adds no handler, as for the eraser.
		if (target != null) toggle.onChange.Add (new EventDelegate (target, method));
		return toggle;
	}

	static EgoWindow Capture (Transform ui)
	{
		CaptureWindow capture = Screen<CaptureWindow> (ui, ScreenName.Capture, 20, out Transform c);
		Button (c, "CaptureCloseBtn", new Vector3 (800, 420, 0), capture, "BackScreen");
		capture.shareGrid = Child<UIGrid> (c, "ShareGrid", new Vector3 (-150, -400, 0));
		capture.shareGrid.cellWidth = 300;
		// A cell width of 300 spaces the share and download buttons 300 pixels apart.
		capture.shareBtn = Button (capture.shareGrid.transform, "CaptureShareBtn", Vector3.zero, capture, "ClickShareBtn").gameObject;
		capture.downloadBtn = Button (capture.shareGrid.transform, "CaptureDownloadBtn", Vector3.zero, capture, "ClickDownLoadBtn").gameObject;
		Fill (capture, c);
		return capture;
	}

	// ---- notices ----

	static void Board (Transform ui)
	{
		GameObject go = Child (ui, "MessageBoard");
		// The board's panel depth of 80 draws it over every window and the bubble.
		go.AddComponent<UIPanel> ().depth = 80;
		MessageBoard board = go.AddComponent<MessageBoard> ();
		board.target = Child (go.transform, "Board", new Vector3 (0, 300, 0));
		board.bg = Child<UITexture> (board.target.transform, "Bg");
		board.descLabel = Label (board.target.transform, "MessageLabel", DialogId.none);
		// Two background textures are given, named "normal" and "error".
		board.bgTexts = new[] { new Texture2D (8, 8) { name = "normal" }, new Texture2D (8, 8) { name = "error" } };
	}

	static void Bubble (Transform ui)
	{
		GameObject go = Child (ui, "DialogUI");
		go.AddComponent<UIPanel> ().depth = 60;
		DialogUI dialog = go.AddComponent<DialogUI> ();
		dialog.target = Child (go.transform, "Bubble");
		// The bubble stays hidden even after the root activates, until DialogUI shows it.
		dialog.target.SetActive (false);
		Transform bubble = dialog.target.transform;
		dialog.dialogSp = Child<UISprite> (bubble, "DialogSp", new Vector3 (-120, 100, 0));
		dialog.markSp = Child<UISprite> (bubble, "MarkSp");
		dialog.dialogText = Child<UILabel> (bubble, "DialogText");
	}
}
