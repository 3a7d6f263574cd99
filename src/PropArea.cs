/*
 * A spot where a prop can be placed. TryToUseItem checks that the prop fits and that nothing is
 * stored yet. Used then records the prop under extraKey, removes it from the inventory, unlocks
 * the matching game and notifies propAreaCtl, and UnUsed reverses these steps. The main propId
 * maps to gameId, and each otherPropIds entry maps to the otherGameIds entry at the same position.
 */
using UnityEngine;
using System;

public class PropArea : BaseObject {
	public PropId propId;
	public GameId gameId = GameId.GAME_NONE;
	public PropId[] otherPropIds;
	public GameId[] otherGameIds;

	public ExtraKey extraKey = ExtraKey.None;
	[Tooltip("不同道具显示样式不同，通过此管理")]
	public BasePropAreaControl propAreaCtl;

    public bool TryToUseItem(PropId pid, Vector3 worldPos)
    {
        if (CheckCanUse(pid)) {
            GameId gid = GetMatchGameId(pid);
            if (gid == GameId.GAME_NONE) {
                Debug.LogError("未设置对应的GameId!!" + pid);
                return false;
            }

			// Any open dialog is closed before the prop takes effect.
			DialogUI.instance.CloseDialog(TalkId.None, true);

            Used(pid, gid);
            return true;
        }
        return false;
    }

    protected override void OnEnable ()
	{
		base.OnEnable ();
		if (propAreaCtl != null) {
			propAreaCtl.BindItem (this);
		}
	}

	bool CheckCanUse(PropId pid)
    {
        // The area holds one prop at a time. With extraKey None nothing is ever stored, so this
        // check always passes.
        if (GetExtraPropData() != PropId.PROP_NONE)
            return false;
        int index = GetPropIndex(pid);
        // The main propId is accepted without an inventory check, while props from otherPropIds
        // must still be owned. For example, a pid equal to propId that is absent from otherPropIds
        // passes directly.
        if (index < 0) {
            return this.propId == pid;
        }
        return UserData.HasProp(pid);
	}

    public GameId GetMatchGameId(PropId pid)
    {
        if (this.propId == pid)
            return gameId;
        int matchIndex = Array.IndexOf(otherPropIds, pid);
        if (matchIndex >= 0)
            return otherGameIds[matchIndex];
        return GameId.GAME_NONE;
    }

	public void Used(PropId pid, GameId gid)
	{
		SetExtraPropData (pid);
		UserData.DeleteProp (pid);
        UserData.UnlockGame(gid);
		if (propAreaCtl!=null) {
			propAreaCtl.UseSuccess (pid);
		}
	}

	public void UnUsed(PropId pid)
	{
		// The game is looked up before the stored value is cleared; the prop then goes back to the
		// inventory and its game is locked again.
		GameId game = GetMatchGameId (pid);
		SetExtraPropData (PropId.PROP_NONE);
		UserData.AddProp (pid);
        UserData.UnlockGame(game, false);
		if (propAreaCtl!=null) {
			propAreaCtl.UnUsedSuccess (pid);
		}
	}

	public PropId GetExtraPropData()
	{
		if (extraKey == ExtraKey.None)
			return PropId.PROP_NONE;
		return UserData.GetExtraPropData (extraKey);
	}

	public void SetExtraPropData(PropId pid)
	{
		if (extraKey == ExtraKey.None)
			return;
		UserData.SetExtraPropData (extraKey, pid);
	}

	public int GetPropIndex(PropId pid)
	{
		if (pid == PropId.PROP_NONE)
			return -1;
		return Array.IndexOf(otherPropIds, pid);
	}
}
