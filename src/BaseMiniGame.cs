/*
 * Base for a mini game component. On awake it reads the game's unlocked state from UserData, then
 * restores cached progress at awake or start as revertCacheCondition selects. It saves progress
 * when disabled while EgoManager reports ready. Subclasses supply the restore and save hooks and
 * call UnLock when solved. UnLock records the unlock once and runs BeUnlock, which by default
 * enters the door after backDelay seconds.
 */
using UnityEngine;

public class BaseMiniGame : BaseObject
{
	public enum RevertCondition{
		none,
		onAwake,
		onStart,
	}

	[Header ("属性")]
	public Door door; // 游戏通关之后的大门
	public GameId gameId;
	public float backDelay = 0.5f;
	public RevertCondition revertCacheCondition = RevertCondition.onStart;

	/// <summary>
	/// Read from UserData on awake; it keeps UnLock from running a second time.
	/// </summary>
	protected bool isUnlock = false;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		isUnlock = UserData.GameIsUnLock (gameId);

		if (revertCacheCondition == RevertCondition.onAwake) {
			OnRevertCacheData ();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		if (gameId.Equals (GameId.GAME_NONE)) {
			Debug.LogError ("必须指定gameId");
		}

		if (revertCacheCondition == RevertCondition.onStart) {
			OnRevertCacheData ();
		}
	}

	protected virtual void OnRevertCacheData ()
	{
	}

	protected virtual void OnSaveCacheData ()
	{
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		if (EgoManager.IsReady) {
			OnSaveCacheData ();
		}
	}

	[ContextMenu ("Unlock")]
	public void UnLock ()
	{
		// Outside play mode this returns at once, so the context menu entry does nothing in the
		// editor.
		if (!Application.isPlaying) {
			return;
		}
		if (isUnlock) {
			return;
		}
		isUnlock = true;

		UserData.UnlockGame (gameId);

		BeUnlock ();
	}

	public void SetControlEnable (BaseLevelItem[] items, bool enable)
	{
		for (int i = 0; i < items.Length; i++) {
			SetControlEnable (items [i], enable);
		}
	}

	public void SetControlEnable (BaseLevelItem item, bool enable)
	{
		item.ControlEnable = enable;
	}

	protected virtual void BeUnlock ()
	{
		// Invoke finds BackLevel by its name string, so renaming that method stops the return to
		// the level.
		Invoke ("BackLevel", backDelay);
	}

	private void BackLevel ()
	{
		if (door != null) {
			door.Enter ();
		}
	}

	public bool GameIsUnlock {
		get {
			if (gameId.Equals (GameId.GAME_NONE)) {
				return false;
			}
			return UserData.GameIsUnLock (gameId);
		}
	}
}
