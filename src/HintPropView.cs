/*
 * A paged strip of the player's props that have hint config, with one selected at a time.
 * needRefresh marks the list dirty; SetDirty sets it, and Show or UpdatePropList rebuild it only
 * then. SelectItem clamps the index and moves the strip so the selected item sits at x = 0. It
 * then updates the name label and calls propChangeHandle. PrePage and NextPage step the selection
 * by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HintPropView : BaseObject {
	public PlayUITweens showTween;
	public UIGrid propGrid;
	public GameObject propItemPrefab;
	public Transform propParent;
	public TweenPosition moveTween;
    public UILabel selectPropLabel;

    public Action propChangeHandle;


	bool needRefresh = true;
    List<HintPropItem> hintPropItems = new List<HintPropItem>();
    PropId currentSelectProp;
    int selectIndex = -1;

    public PropId SelectPropId {
		get {
			HintPropItem hitem = GetHintItem(selectIndex);
			if (hitem != null) {
				return hitem.PropId;
			}
			return PropId.PROP_NONE;
		}
	}


	public void Show(bool useTween) {
		UpdatePropList();
		this.gameObject.SetActive(true);
		if (useTween) {
			showTween.PlayForward();
		}
	}

    public void Close(bool useTween) {
		if (useTween) {
			showTween.PlayReverse();
		} else {
			this.gameObject.SetActive(false);
		}
    }

    public void UpdatePropList() {
        if (!needRefresh) {
            return;
        }
		// The label is cleared first, so it stays empty if the rebuilt list has no items.
		UpdatePropLabel(string.Empty);
        needRefresh = false;
        EgoTool.CleanChildren(propParent);
        hintPropItems.Clear();
		PropId[] pids = UserData.GetPropList(false);
       
		foreach (PropId pid in pids) {
			// The PROP_NONE entry and props without a hint config get no item.
			if (pid == PropId.PROP_NONE) {
				continue;
			}
			if (!ConfigManager.HasHintConfig(((int)pid).ToString())) {
				continue;
			}
			GameObject propObj = EgoTool.Instance(propItemPrefab, propParent);
            propObj.name = pid.ToString();
            HintPropItem hintItem = propObj.GetComponent<HintPropItem>();
            hintItem.UpdateProp(pid);
            this.hintPropItems.Add(hintItem);
        }

        this.propGrid.Reposition();
        // Keeps the previous index if it still fits, or else clamps it to the new last item. The
        // call is forced because the index may not change even though the items are new. When the
        // list is empty the index ends at -1, no item is selected, and SelectPropId returns
        // PROP_NONE.
        this.SelectItem(Mathf.Min(this.selectIndex, hintPropItems.Count - 1),false,true);
    }

    void SelectItem(int index, bool useTween) {
		SelectItem(index, useTween, false);
	}

    void SelectItem(int index, bool useTween, bool force) {
        // With 3 items, NextPage from index 2 asks for 3, which is clamped back to 2. Without
        // force that equals selectIndex, so nothing moves and no event fires.
        if (index < 0) {
            index = 0;
        } else if (index > hintPropItems.Count - 1) {
            index = hintPropItems.Count - 1;
        }
        if (selectIndex == index && !force) {
            return;
        }

        if (selectIndex != -1) {
            SetItemUnSelect(selectIndex);
        }
        SetItemSelect(index);
        selectIndex = index;

        Vector2 curPos = moveTween.transform.localPosition;
        Vector2 nextPos = moveTween.transform.localPosition;
        // Each step shifts the strip by one cell. With cellWidth 120, index 2 gives x = -240; y
        // keeps its current value.
        nextPos.x = index * -propGrid.cellWidth;
        if (useTween) {
            moveTween.from = curPos;
            moveTween.to = nextPos;
            EgoTool.ReplayUITweener(moveTween, true);
        } else {
            moveTween.transform.localPosition = nextPos;
        }

        // Fires on every real selection change, including the forced one after a rebuild.
        if (propChangeHandle != null) {
            propChangeHandle();
        }
    }

    void SetItemSelect(int index) {
        HintPropItem item = GetHintItem(index);
		if (item != null) {
			UpdatePropLabel(item.PropId);
            item.Select();
        }
    }

    void SetItemUnSelect(int index) {
        HintPropItem item = GetHintItem(index);
        if (item != null) {
            item.UnSelect();
        }
    }

    HintPropItem GetHintItem(int index) {
        // An out-of-range index such as -1 gives null, so the select, unselect and SelectPropId
        // paths skip it.
        if (index < 0) {
            return null;
        }
        if (index > hintPropItems.Count - 1) {
            return null;
        }
        return hintPropItems[index];
    }

	void UpdatePropLabel(PropId pid) {
		DialogId dialog = ConfigManager.GetPropName(pid);
		UpdatePropLabel(ConfigManager.GetDialogText(dialog));
	}

    void UpdatePropLabel(string name) {
        this.selectPropLabel.text = name;
    }

    #region button

    public void SetDirty() {
        this.needRefresh = true;
    }

    public void PrePage() {
        this.SelectItem(this.selectIndex - 1,true);
    }

    public void NextPage() {
        this.SelectItem(this.selectIndex + 1, true);
    }

    #endregion
}
