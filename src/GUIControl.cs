/*
 * Static registry and switcher for scenes and windows. Init caches the manager's screens by
 * screenName and force-hides them all. It also subscribes to window show/close notifications,
 * which keep showWindowList ordered by opening time. The last window in that list becomes
 * currentWindow. ChangeSceneUI closes the previous scene and shows the new one. Init must run
 * first; before it, every lookup returns null and nothing is shown or closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GUIControl
{
	public delegate void SceneChangeHandle(ScreenName oldState, ScreenName newState);

	public static event SceneChangeHandle On_SceneChangeHandle;

	public delegate void WindowChangeHandle ();

	public static event WindowChangeHandle  On_WindowChangeHandle;

	public static ScreenName currentScene = ScreenName.None;

	public static ScreenName currentWindow = ScreenName.None;
	
	private static ArrayList showWindowList = new ArrayList();
	
	private static Dictionary<ScreenName, EgoScreen> scenes = new Dictionary<ScreenName, EgoScreen>();
	
	private static Dictionary<ScreenName, EgoScreen> windows = new Dictionary<ScreenName, EgoScreen>();

	#region public
	
	public static void Init()
	{
		CacheScenes (scenes, EgoManager.Current.scenes);

		CacheScenes (windows, EgoManager.Current.windows);

		// With init true, screens are deactivated directly rather than through CloseScreen, so no
		// effects or callbacks run and isOpened is left unchanged.
		CloseAllScene (true);

		CloseAllWindow (true);

		// showWindowList changes only through this callback, which EgoWindow raises from its
		// showing and closing hooks.
		EgoWindow.On_WindowStateHandle += OnWindowStateHandle;

	}

	#region private

	private static void CacheScenes(Dictionary<ScreenName, EgoScreen> dic, EgoScreen[] screens)
	{
		int totle = screens.Length;

		for (int i = 0; i < totle; i++) {

			AddScreen (dic, screens[i]);

		}
	}

	private static void AddScreen (Dictionary<ScreenName, EgoScreen> dic, EgoScreen screen)
	{
		if (screen == null)
			return;

		ScreenName name = screen.screenName;

		// A missing or duplicate name is only logged; the screen is still stored, and a later
		// duplicate overwrites the earlier entry.
		if (name.Equals (ScreenName.None)) {
			
			Debug.LogError("未设置ScreenName", screen);
			
		}
		
		if (dic.ContainsKey (name)) {
			
			Debug.LogError("不能重复注册:" + name, screen);
		}

		dic [name] = screen;
	}

	private static void CloseScreens(Dictionary<ScreenName, EgoScreen> dic, bool init)
	{
		foreach (KeyValuePair<ScreenName, EgoScreen> item in dic) {

			EgoScreen screen = GetScreen(dic, item.Key);

			if (screen != null) {

				if (init) {

					// Objects linked through BindActiveObjects are turned off together with the
					// screen.
					screen.gameObject.SetActive(false);

					BindActiveObjects ba = screen.GetComponent<BindActiveObjects>();

					if (ba != null) {

						ba.SetBindActive(false);

					}

				} else {

					ChangeUI(screen, false);

				}
			}

		}
	}

	private static EgoScreen GetScreen(Dictionary<ScreenName, EgoScreen> dic, ScreenName name)
	{
		if (dic.ContainsKey (name)) {
			
			return dic[name];
			
		}

		return null;
	}
	
	private static EgoScene GetScene(ScreenName name)
	{
		return GetScreen (scenes, name) as EgoScene;
	}
	
	private static EgoWindow GetWindow(ScreenName name)
	{
		return GetScreen (windows, name) as EgoWindow;
	}
	
	private static void OnWindowStateHandle (ScreenName name, bool isShow)
	{
		if (isShow) {
			
			AddShowWindow (name);
			
		} else {
			
			RemoveShowWindow (name);
			
		}
	}
	
	#endregion
	
	#region change scene
	
	public static void ChangeSceneUI (ScreenName state, params object[] arg)
	{
		// Asking for the scene already current does nothing and raises no event.
		if (currentScene != state) {
			
			ScreenName old = currentScene;

			// currentScene is updated before the old scene closes, so callbacks fired during the
			// switch already see the new value.
			currentScene = state;
			
			if (old != ScreenName.None) {

				EgoScene oldScene = GetScene(old);

				ChangeUI(oldScene, false, arg);

			}
			
			if (currentScene != ScreenName.None) {

				EgoScene curScene = GetScene(currentScene);

				ChangeUI(curScene, true, arg);

			}

			if (On_SceneChangeHandle != null) {
				
				// Raised even if a name had no registered scene, since ChangeUI ignores null
				// screens.
				On_SceneChangeHandle(old, state);
				
			}
		}	
	}
	
	#endregion
	
	#region window
	
	public static void OpenWindow(ScreenName name)
	{
		OpenWindow (name, false);
	}
	
	public static void OpenWindow(ScreenName name, bool closeCurrent, params object[] arg)
	{
		if (closeCurrent) {
			
			// Window closing updates the list in OnClosing, before any close effect plays, so
			// currentWindow is already updated when the new window opens.
			CloseCurrentWindow();
			
		}
		
		ChangeWindow (name, true, arg);
	}

	public static void CloseAllScene(bool init)
	{
		CloseScreens (scenes, init);
	}
	
	public static void CloseWindow(ScreenName name)
	{
		ChangeWindow (name, false);
	}

	public static void CloseCurrentWindow()
	{
		CloseWindow (currentWindow);
	}

	public static void CloseAllWindow()
	{
		CloseAllWindow (false);
	}

	public static void CloseAllWindow(bool init)
	{
		CloseScreens (windows, init);
	}

	public static void OpenOrCloseWindow(ScreenName name)
	{
		if (IsWindowShow (name)) {
			
			CloseWindow (name);
			
		} else {
			
			OpenWindow (name);
			
		}
	}
	
	public static EgoWindow CurrentWindow {
		
		get {
			
			if (currentWindow == ScreenName.None) {
				
				return null;
			}
			
			return GetWindow(currentWindow);
			
		}
		
	}
	
	public static EgoScene CurrentScene {
		
		get {

			if (currentScene == ScreenName.None) {
				
				return null;
			}
			
			return GetScene(currentScene);
			
		}
	}
	
	public static bool IsWindowShow (ScreenName name)
	{
		return showWindowList.IndexOf(name) != -1;
	}

	private static void ChangeWindow(ScreenName name, bool show, params object[] arg)
	{
		// None is ignored, so CloseCurrentWindow with no window shown does nothing.
		if (!name.Equals (ScreenName.None)) {
			
			EgoWindow window = GetWindow(name);
			
			ChangeUI(window, show, arg);
			
		}
	}

	private static void ChangeUI (EgoScreen screen ,bool show, params object[] arg)
	{
		if (screen != null) {
			
			if (show) {
				
				screen.ShowScreen(arg);
				
			} else {
				
				screen.CloseScreen();
			}
		}
	}
	
	private static void AddShowWindow (ScreenName name)
	{
		// A name already in the list keeps its original position rather than moving to the end.
		if (!IsWindowShow (name)) {
			
			showWindowList.Add(name);

		}
		
		UpdateCurrentWindow ();
	}
	
	private static void RemoveShowWindow (ScreenName name)
	{
		showWindowList.Remove(name);
		
		UpdateCurrentWindow ();
	}

	private static void UpdateCurrentWindow ()
	{
		int total = showWindowList.Count;

		if (total > 0) {
			
			// The most recently shown window is current. For example, with A then B shown, closing
			// B makes A current, and closing A as well sets None.
			currentWindow = (ScreenName)(showWindowList [total - 1]);
			
		} else {
			
			currentWindow = ScreenName.None;
			
		}
		
		if (On_WindowChangeHandle != null) {
			
			On_WindowChangeHandle();
			
		}
	}

	#endregion
	
	#endregion
}
