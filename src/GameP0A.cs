/*
 * Unlocks when each PropControl holds the prop listed at the same position in answers. While the
 * game is locked, every control's change callback rechecks this; once unlocked, the controls are
 * disabled.
 */
using UnityEngine;
public class GameP0A : BaseMiniGame {
	public PropControl[] propControls;
	public PropId[] answers;

	protected override void OnRevertCacheData ()
	{
		base.OnRevertCacheData ();
		if (isUnlock) {
			SetControlEnable (propControls, false);
		} else {
			foreach (var ctl in propControls) {
				ctl.changedHandle += CheckUnlock;
			}
		}
	}

	void CheckUnlock()
	{
		// answers is indexed in step with propControls, so it needs at least as many entries.
		int num = propControls.Length;
		for (int i = 0; i < num; i++) {
			var control = propControls [i];
			var answer = answers [i];
			if (control.CurrentPropId != answer) {
				return;
			}
		}
		UnLock ();
	}

	protected override void BeUnlock ()
	{
		base.BeUnlock ();
		SetControlEnable (propControls, false);
	}
}
