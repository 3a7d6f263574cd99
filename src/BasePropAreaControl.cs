/*
 * View controller for a PropArea. BindItem attaches the area and draws the state without
 * animation. UseSuccess and UnUsedSuccess run the subclass hook and then redraw with justNow true.
 * The current prop is always read live from the bound area and is never cached here.
 */
using UnityEngine;
public class BasePropAreaControl : BaseLevelItem {
	private PropArea bindArea;

	public void BindItem(PropArea propArea) {
		if (propArea.extraKey == ExtraKey.None) {
			Debug.LogError ("PropArea必须设置ExtraKey不为None!");
		}
		bindArea = propArea;
		UpdateState (false);
	}

	public void UseSuccess(PropId pid) {
		OnUsedSuccess (pid);
		UpdateState (true);
	}

	public void UnUsedSuccess(PropId pid) {
		OnUnUsedSuccess (pid);
		UpdateState (true);
	}

	void UpdateState(bool justNow) {
		OnUpdateStateHandle (justNow);
	}

	public void UnUseProp() {
		// If the area holds nothing, there is nothing to hand back.
		if (CurrentPropId == PropId.PROP_NONE)
			return;
		if (bindArea != null) {
			bindArea.UnUsed (CurrentPropId);
		}
	}

	/// <summary>
	/// 根据不同的类型进行绘制
	/// </summary>
	protected virtual void OnUpdateStateHandle(bool justNow){
	}

	protected virtual void OnUsedSuccess(PropId pid) {
	}

	protected virtual void OnUnUsedSuccess(PropId pid) {
	}

	public PropId CurrentPropId {
		get {
			if (bindArea == null)
				return PropId.PROP_NONE;
			return bindArea.GetExtraPropData ();
		}
	}

	public int CurrentPropIndex {
		get {
			if (bindArea == null)
				return -1;
			// Returns -1 when nothing is stored, or when the stored prop is the area's main propId
			// rather than one of its otherPropIds.
			return bindArea.GetPropIndex (CurrentPropId);
		}
	}
}
