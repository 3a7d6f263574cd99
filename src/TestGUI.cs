/*
 * Shows a tester overlay that survives scene loads and offers buttons for the current scene: add
 * missing props, unlock locked games, set the replay count and clear achievements. It rescans the
 * scene's BaseMiniGame, AnimationControll and PropArea objects when a level finishes loading or a
 * game is unlocked, then draws from those cached arrays each frame. Init creates the overlay once.
 * Close only deactivates it, and the log button closes it and opens the EgoLogOutput window
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestGUI : BaseObject {

	public static TestGUI instance;

	/// <summary>
	/// OnAwake sets instance, so later calls find it and create nothing.
	/// </summary>
	public static void Init(){
		if(instance == null){
			GameObject go = new GameObject("TestGUI");
			go.AddComponent<TestGUI>();
		}
	}

	private bool expandToggle = false;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		instance = this;
		DontDestroyOnLoad (this);

		UserData.On_UnlockGame += OnGameUnlockHandle;

		EgoManager.On_LevelLoadedHandle += OnLevelLoadedHandle;
	}

	void OnGameUnlockHandle (GameId gid)
	{
		UpdateDatas ();
	}

	void OnLevelLoadedHandle (string level)
	{
		UpdateDatas ();
	}

	void OnGUI ()
	{
		float width = expandToggle ? Screen.width / 3f : 100;
		
		float height = expandToggle ? Screen.height - 50 : 50;

		GUILayout.Window (1, new Rect (5, 20, width, height), WindowHandle, "测试工具");
	}

	void WindowHandle (int windowId)
	{
		GUILayout.BeginHorizontal ();
		expandToggle = GUILayout.Toggle (expandToggle, "展开");
		GUILayout.EndHorizontal ();

		// While collapsed, only the expand toggle is drawn.
		if (!expandToggle) {
			return;
		}
		if (GUILayout.Button("关闭工具")) {
			Close();
		}
		if (GUILayout.Button ("打开Log")) {
			Close ();
			EgoLogOutput.CheckCreate();
			EgoLogOutput.instance.logOnGUI = true;
		}

		scrollPos = GUILayout.BeginScrollView (scrollPos);

		GUI.color = Color.yellow;
		GUILayout.Label ("当前周目:" + UserData.CurPlayingType.ToString ());
		GUILayout.Label ("当前关卡:" + LevelControl.CurrentLevel);
		GUILayout.Space (10);

		GUI.color = Color.white;
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("设为一周目")) {
			// Counts 0 and 1 select the first and second playthrough, and the header above shows
			// the resulting CurPlayingType.
			UserData.ReplayCount = 0;
		}
		if (GUILayout.Button ("设为二周目")) {
			UserData.ReplayCount = 1;
		}
		GUILayout.EndHorizontal ();
		
		if (GUILayout.Button ("清除成就")) {
			AchievementManager.GetInstance ().Clean ();
		}

		GUILayout.Space (10);
		GUILayout.Label ("添加道具：");

		// The arrays stay null until the first UpdateDatas, so no buttons appear before a level
		// load or an unlock event.
		int max = propAreas != null ? propAreas.Length : 0;

		// Keeps a prop from getting two buttons when several areas share it.
		List<PropId> tmpEditList = new List<PropId> ();

		PropId tmpPid = PropId.PROP_NONE;
		GameId tmpGid = GameId.GAME_NONE;
		for (int i = 0; i < max; i++) {
			PropArea pa = propAreas [i];
			if (pa == null) {
				continue;
			}
			if (!pa.gameObject.activeInHierarchy) {
				continue;
			}
			if (!pa.propId.Equals (PropId.PROP_NONE)) {
				tmpPid = pa.propId;
				// A prop whose game is already unlocked gets no button; for otherPropIds the game
				// comes from GetMatchGameId.
				if (!UserData.GameIsUnLock (pa.gameId) && !tmpEditList.Contains (tmpPid)) {
					tmpEditList.Add (tmpPid);
					DrawPropButton (tmpPid);
				}
			}
			
			// otherPropIds must not be null, because its Length is read directly.
			for(int k = 0, kmax = pa.otherPropIds.Length; k < kmax; k++){
				tmpPid = pa.otherPropIds[k];
				tmpGid = pa.GetMatchGameId(tmpPid);
				if(UserData.GameIsUnLock(tmpGid)){
					continue;
				}
				if(!tmpEditList.Contains(tmpPid)){
					tmpEditList.Add(tmpPid);
					DrawPropButton(tmpPid);
				}
			}
		}

		GUILayout.Label ("解锁游戏：");

		max = animCtls != null ? animCtls.Length : 0;
		GameId gid;
		for (int i = 0; i < max; i++) {
			AnimationControll anim = animCtls [i];
			if (anim == null) {
				continue;
			}
			// Inactive controllers are skipped, while the mini-games below are listed whether they
			// are active or not.
			if (!anim.gameObject.activeInHierarchy) {
				continue;
			}
			gid = anim.gameId;
			if (UserData.GameIsUnLock (gid)) {
				continue;
			}
			if (GUILayout.Button ("解锁 " + gid)) {
				UserData.UnlockGame (gid);
			}
		}

		max = miniGames != null ? miniGames.Length : 0;
		for (int i = 0; i < max; i++) {
			BaseMiniGame bmg = miniGames [i];
			if (bmg == null) {
				continue;
			}
			gid = bmg.gameId;
			if (UserData.GameIsUnLock (gid)) {
				continue;
			}
			if (GUILayout.Button ("解锁 " + gid)) {
				// Mini-games unlock through their own UnLock, whereas controllers call
				// UserData.UnlockGame directly.
				bmg.UnLock ();
			}
		}
		
		GUILayout.EndScrollView ();
	}

	void Close(){
		gameObject.SetActive (false);
	}

	private BaseMiniGame[] miniGames;
	private PropArea[] propAreas;
	private AnimationControll[] animCtls;

	string currentLevel = string.Empty;
	
	void DrawPropButton (PropId pid)
	{
		if (UserData.HasProp (pid)) {
			return;
		}
		if (GUILayout.Button ("添加道具 " + pid.ToString ())) {
			UserData.AddProp (pid);
		}
	}
	
	void UpdateDatas ()
	{
		// FindObjectsOfTypeAll also returns inactive objects and assets, so the draw loops skip
		// nulls and, for areas and controllers, check activeInHierarchy.
		miniGames = Resources.FindObjectsOfTypeAll<BaseMiniGame> ();
		animCtls = Resources.FindObjectsOfTypeAll<AnimationControll> ();
		propAreas = Resources.FindObjectsOfTypeAll<PropArea> ();
	}

	private Vector2 scrollPos = Vector2.zero;
}
