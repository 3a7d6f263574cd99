/*
 * Central singleton that boots the game. On ready-awake it stores itself as Current, pushes the
 * design resolution into the camera and UI-root fixers, survives scene loads, spawns the dark
 * overlay, fade and gesture prefabs, then initialises GUIControl and the extra modules. Level flow
 * runs through loadingLevel: GotoLevel records the name and starts an async load, OnLevelWasLoaded
 * finishes it in LevelLoaded, and new loads or returns to the main scene are refused while a load
 * is pending. Pause, background music, screen fades and the modal overlay are also exposed here,
 * and static events announce each step.
 */
using UnityEngine;
using System;

public class EgoManager : BaseObject 
{
	public delegate void BackMainHandle();
	public delegate void InitedHandle();
	public delegate void LevelExitHandle();
	public delegate void LevelLoadedHandle(string level);
	public delegate void LevelLoadingHandle(string level);
	public delegate void PauseHandle();
	public delegate void ResumeHandle();
	public delegate void iCloudDataChanged();

	public static event InitedHandle On_InitedHandle;
	public static event PauseHandle On_PauseHandle;
	public static event ResumeHandle On_ResumeHandle;
	public static event LevelLoadingHandle On_LevelLoadingHandle;
	public static event LevelLoadedHandle On_LevelLoadedHandle;
	public static event LevelExitHandle On_LevelExitHandle;
	public static event BackMainHandle On_BackMainHandle;
	public static event iCloudDataChanged On_iCloudDataChanged;

	public ScreenName firstScene;
	public ScreenName mainScene;
	public ScreenName gameScene;
	public bool showIphoneXSafeArea;

	[Header("属性")]
	public float devWidth = 1920;
	public float devHeight = 1080;
	public bool isLandscape = true;
	public bool supportICloud = true;

	[Header("Other")]
	public FixCamera fixCamera;
	public AutoFixUIRoot fixUIRoot;
	public Transform uiParent;
	public GameObject darkPrefab;
	public GameObject camreaFadePrefab;
	public GameObject fingerGesturesPrefab;
	public UICamera nguiCamera;
	public AudioSource bgmSource;

	[Header("Screen")]
	public EgoScene[] scenes;
	public EgoWindow[] windows;

	[Header("Integration")]
	public EgoModule[] extraModules;
	
	/// <summary>
	/// Width-to-height ratio above which IsFullDisplay reports a tall full screen.
	/// </summary>
	private const float fullDisplayAspectRatio = 1.86f;

	private static EgoManager instance;	
	public static EgoManager Current
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Static so they outlive scene loads; isReady is cleared on destroy, while inited stays set
	/// once Init has run.
	/// </summary>
	private static bool isReady = false;
	private static bool inited = false;
	private DarkModal darkModal;
	private CameraFade camreaFade;
	private string loadingLevel;
	private bool isPause = false;
	private string currentLevel;

	public bool IsPause
	{
		get
		{
			return isPause;
		}
	}

	public static bool Inited
	{
		get
		{
			return inited;
		}
	}

	public string CurrentLevel
	{
		get
		{
			return currentLevel;
		}
	}

	public static bool IsReady
	{
		get
		{
			return isReady;
		}
	}

	public float CameraOrthographicSize
	{
		get
		{
			// Falls back to the main camera until the FixCamera component has initialised.
			if(fixCamera != null && fixCamera.IsInit)
			{
				return fixCamera.CameraSize;
			}
			else
			{
				return Camera.main.orthographicSize;
			}
		}
	}

	protected override void OnReadyAwake ()
	{
		base.OnReadyAwake ();
		instance = this ;
		isReady = true;
		// fixCamera and fixUIRoot must be assigned in the inspector, because they are written to
		// without a null check.
		fixCamera.devWidth = devWidth;
		fixCamera.devHeight = devHeight;
		fixCamera.adaptByLandscape = isLandscape;
		fixUIRoot.devWidth = devWidth;
		fixUIRoot.devHeight = devHeight;
		DontDestroyOnLoad(gameObject) ;
		
		if(darkPrefab != null)
		{
			GameObject obj = EgoTool.Instance(darkPrefab,uiParent);
			obj.name = "Dark";
			darkModal = obj.GetComponent<DarkModal>();
		}

		if(camreaFadePrefab != null)
		{
			GameObject obj = EgoTool.Instance(camreaFadePrefab,uiParent);
			camreaFade = obj.GetComponent<CameraFade>();
			obj.name = "CameraFade";
		}

		EgoTool.Instance(fingerGesturesPrefab,transform);

		// Runs last so listeners of On_InitedHandle already see Current, the overlay and the fade
		// in place.
		Init();
	}

	void OnLevelWasLoaded()
	{
		if(!Inited)
			return;

		// Only loads started by GotoLevel are completed here; a scene loaded any other way leaves
		// level state untouched.
		if(!string.IsNullOrEmpty(loadingLevel))
		{
			LevelLoaded();
		}
	}

	private void Init()
	{
		inited = true;
		// The initialised event fires before GUIControl.Init, so its handlers run before window
		// changes are tracked.
		if(On_InitedHandle != null)
		{
			On_InitedHandle();
		}		

		GUIControl.Init();
		GUIControl.On_WindowChangeHandle += OnWindowChangeHandle;
		// Syncs the overlay with whatever window is already current, since the change handler only
		// covers later switches.
		UpdateDarkModal();
		InitExtraModules();
		
	}

	private void InitExtraModules()
	{		
		// Every entry must be non-null; Init is called on each module in array order.
		int count = extraModules.Length;
		for (int i = 0; i < count; i++) 
		{
			EgoModule module = extraModules[i];
			module.Init();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		if(firstScene != ScreenName.None)
		{
			GUIControl.ChangeSceneUI(firstScene);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		isReady = false;
		GUIControl.On_WindowChangeHandle -= OnWindowChangeHandle;
	}

	private void ICloudChangeHandle(string empty)
	{
		if(On_iCloudDataChanged != null)
		{
			On_iCloudDataChanged();
		}
		
	}

	private void OnWindowChangeHandle()
	{

		UpdateDarkModal();
	}

	private void UpdateDarkModal()
	{
		EgoWindow window = GUIControl.CurrentWindow;
		if(window != null)
		{
			// The overlay is shown only for a modal current window and is closed otherwise,
			// including when no window is current.
			ShowDark(window,window.model);
		}
		else
		{
			ShowDark(null,false);
		}
	}

	private void ShowDark(EgoWindow parent,bool show)
	{
		if(darkModal != null)
		{
			if(show)
			{
				darkModal.Show(parent);
			}
			else
			{
				darkModal.Close();
			}
		}
	}

	public void DarkToLight(float time)
	{
		DarkToLight(time,null);
	}

	public void DarkToLight(float time,Action complete)
	{
		// When no fade prefab was spawned this does nothing and never invokes complete.
		if(camreaFade != null)
		{
			camreaFade.DarkToLight(time,complete);
		}
	}

	public void LightToDark(float time)
	{
		LightToDark(time,null);
	}

	public void LightToDark(float time ,Action complete)
	{
		if(camreaFade != null)
		{
			camreaFade.LightToDark(time,complete);
		}
	}

	public void StopDarkEffect()
	{
		if(camreaFade != null)
		{
			camreaFade.StopEffect();
		}
		
	}



	public void ChangeBgm(AudioClip bgm)
	{
		if(bgmSource != null)
		{
			// A clip equal to the current one returns early, so requesting the same track does not
			// restart it.
			if(bgmSource.clip == bgm)
			{
				return;
			}
			else
			{
				bgmSource.clip = bgm;
				bgmSource.Play();
			}
		}
	}

	public void MuteBgm(bool mute)
	{
		if(bgmSource != null)
		{
			bgmSource.mute = mute;
		}
	}

	public void GotoLevel(string level)
	{

		// Only one load runs at a time: a request made while loadingLevel is set is dropped.
		if(!string.IsNullOrEmpty(loadingLevel))
		{
			return;
		}
		
		loadingLevel = level;
		if(On_LevelLoadingHandle != null)
		{
			On_LevelLoadingHandle(level);
		}
		// Passes false, so unlike GotoMainScene the LevelObject root is not destroyed here.
		LevelExit(false);
		// The scene name is the level name prefixed with Level, e.g. level 3 loads the scene
		// Level3.
		Application.LoadLevelAsync("Level" + level);
	}

	public void GotoMainScene()
	{
		if(!string.IsNullOrEmpty(loadingLevel))
		{
			return;
		}
		LevelExit();
		GUIControl.ChangeSceneUI(mainScene);

		if(On_BackMainHandle != null)
		{
			On_BackMainHandle();
		}
	}
	
	public void LevelExit()
	{
		LevelExit(true);
	}

	public void LevelExit(bool deleteLevel)
	{
		currentLevel = string.Empty;
		if(deleteLevel)
		{
			GameObject levelRoot = GameObject.Find("LevelObject");
			if(levelRoot != null)
			{
				Destroy(levelRoot);
			}
		}
		
		if(On_LevelExitHandle != null)
		{
			On_LevelExitHandle();
		}
	}
	
	private void LevelLoaded()
	{
		// loadingLevel is cleared only after the loaded event, so handlers still see the pending
		// name and GotoLevel stays blocked until they return.
		currentLevel = loadingLevel;
		GUIControl.ChangeSceneUI(gameScene);
		if(On_LevelLoadedHandle != null)
		{
			On_LevelLoadedHandle(loadingLevel);
		}

		loadingLevel = string.Empty;
	}

	public void PauseGame()
	{
		isPause = true;
		// A time scale of 0 halts time-based updates; ResumeGame restores exactly 1, not any
		// earlier scale.
		Time.timeScale = 0;
		if(On_PauseHandle != null)
		{
			On_PauseHandle();
		}
	}

	public void ResumeGame()
	{
		isPause = false;
		Time.timeScale = 1;
		if(On_ResumeHandle != null)
		{
			On_ResumeHandle();
		}
	}

	/// <summary>
	/// 屏幕适配的相关设置
	/// </summary>
	public static bool IsFullDisplay()
	{
		float h = UnityEngine.Screen.height;
		float w = UnityEngine.Screen.width;
		// Width divided by height: 2436x1125 gives about 2.17 and returns true, 1920x1080 gives
		// about 1.78 and returns false, and any portrait screen is below 1.
		float aspectRatio = w * 1.0f / h;

		if (aspectRatio <= fullDisplayAspectRatio)
		{
			return false;
		}
		return true;
	}

	public static bool IsIPhoneX()
	{
		string phoneName = SystemInfo.deviceModel;
		// Matches only these two device model identifiers; every other model returns false.
		if (phoneName.Contains ("iPhone10,3") || phoneName.Contains("iPhone10,6")) 
		{
			return true;
		}

		return false;
	}
}
