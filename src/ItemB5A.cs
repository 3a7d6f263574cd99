/*
 * Represents one puzzle tile. Its type decides its sprite, whether it can carry light and how high
 * it is drawn. It owns four ray objects that the game switches on per direction. It moves either
 * instantly or through a world-space position tween, with IsMoving true while the tween runs, and
 * it can be bound to a grid state whose position it returns to.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemB5A : BaseLevelItem
{
    public Transform anchor;
    public SpriteRenderer icon;
    public StateB5A.ItemType itemType = StateB5A.ItemType.red;
    public Sprite[] icons;

    public TweenPosition tweenPos;
    public GameObject lightPrefab;
    public Transform[] anchors;
    List<GameObject> lights = new List<GameObject>();
    private StateB5A curState;
    private EgoPoint2 curIndex;

    private bool isMoving = false;

    /// <summary>
    /// Empty items are drawn 5 orders above normal ones; both values are taken from the icon in
    /// OnAwake.
    /// </summary>
    private int normalOrder = 0;
    private int emptyOrder = 5;

    protected override void OnAwake()
    {
        base.OnAwake();
        tweenPos.worldSpace = true;
        normalOrder = icon.sortingOrder;
        emptyOrder = normalOrder + 5;

        // One ray is created per anchor; GetLight expects the first four in the order left, right,
        // up, down.
        for (int i = 0; i < anchors.Length; i++)
        {
            Transform anchor = anchors[i];
            GameObject go = EgoTool.Instance(lightPrefab, anchor);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(false);
            lights.Add(go);
        }
    }

    #region 光线亮暗

    public void ShowAllLight(bool show)
    {
        ShowLight(EgoDirection.left, show);
        ShowLight(EgoDirection.right, show);
        ShowLight(EgoDirection.up, show);
        ShowLight(EgoDirection.down, show);
    }

    public void ShowLight(EgoDirection dir, bool show)
    {
        // An item without light shows none, but its rays can still be hidden after a type change.
        if (!HasLight && show)
        {
            return;
        }
        GameObject go = GetLight(dir);
        if (go != null)
        {
            go.SetActive(show);
        }
    }

    GameObject GetLight(EgoDirection dir)
    {
        GameObject go = null;
        switch (dir)
        {
            case EgoDirection.left:
                go = lights[0];
                break;
            case EgoDirection.right:
                go = lights[1];
                break;
            case EgoDirection.up:
                go = lights[2];
                break;
            case EgoDirection.down:
                go = lights[3];
                break;
        }
        return go;
    }

    /// <summary>
    /// Lightless types report no ray shown, even if a ray object is still active.
    /// </summary>
    public bool IsLightShow(EgoDirection dir)
    {
        if (!HasLight)
        {
            return false;
        }
        GameObject go = GetLight(dir);
        if (go != null)
        {
            return go.activeSelf;
        }
        return false;
    }
    #endregion

    public bool HasLight
    {
        get
        {
            if (itemType == StateB5A.ItemType.block)
            {
                return false;
            }
            if (itemType == StateB5A.ItemType.empty)
            {
                return false;
            }
            return true;
        }
    }

    public void ChangeType(StateB5A.ItemType type)
    {
        itemType = type;
        UpdateIcon();
    }

    /// <summary>
    /// Copies another item's type and ray visibility, which lets the wrap-around copy look like the
    /// item it mirrors.
    /// </summary>
    public void ChangeByBindItem(ItemB5A item)
    {
        ChangeType(item.itemType);
        ShowLight(EgoDirection.left, item.IsLightShow(EgoDirection.left));
        ShowLight(EgoDirection.right, item.IsLightShow(EgoDirection.right));
        ShowLight(EgoDirection.up, item.IsLightShow(EgoDirection.up));
        ShowLight(EgoDirection.down, item.IsLightShow(EgoDirection.down));
    }

    public void MoveIn(StateB5A state, EgoPoint2 index, bool useTween)
    {
        curIndex = index;
        curState = state;
        MoveTo(RealPos, useTween);
    }

    public void MoveBy(Vector3 distance)
    {
        Vector3 pos = transform.position;
        pos += distance;
        transform.position = pos;
    }

    public void MoveTo(Vector3 pos)
    {
        MoveTo(pos, false);
    }

    /// <summary>
    /// Distances of 0.1 or less skip the tween: the item snaps and MoveToFinish runs at once.
    /// Disabling the tween first stops a running one from moving the item afterwards.
    /// </summary>
    public void MoveTo(Vector3 pos, bool useTween)
    {
        float dis = Vector3.Distance(pos, transform.position);
        tweenPos.enabled = false;
        if (useTween && dis > 0.1f)
        {
            // Stays true until MoveToFinish runs, and the game refuses new drags while any item is
            // moving.
            isMoving = true;
            tweenPos.from = transform.position;
            tweenPos.to = pos;
            EgoTool.ReplayUITweener(tweenPos, true);
        }
        else
        {
            transform.position = pos;
            MoveToFinish();
        }
    }

    public void MoveToFinish()
    {
        isMoving = false;
        UpdateState();
    }

    /// <summary>
    /// icons is indexed by the numeric value of itemType, so it needs an entry for every type.
    /// </summary>
    public Sprite lightIcon
    {
        get
        {
            return icons[(int)itemType];
        }
    }

    public void DragEnd()
    {
        if (curState != null)
        {
            transform.position = curState.transform.position;
        }
        CheckState();
    }

    void CheckState()
    {
        UpdateState();
        // SendMessageUpwards reaches a CheckUnlock method on this object or its parents;
        // DontRequireReceiver avoids an error when none exists.
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    [ContextMenu("UpdateIcon")]
    public void UpdateIcon()
    {
        UpdateState();
    }

    void UpdateState()
    {
        icon.sprite = lightIcon;
        icon.sortingOrder = itemType == StateB5A.ItemType.empty ? emptyOrder : normalOrder;
    }

    public void CleanState()
    {
        if (curState != null)
        {
            curState = null;
        }
    }

    public EgoPoint2 CurrentIndex
    {
        get
        {
            return curIndex;
        }
    }

    public Vector3 CurrentPos
    {
        get
        {
            return transform.position;
        }
    }

    /// <summary>
    /// The game finds the cell an item is over from this anchor, not from the pivot.
    /// </summary>
    public Vector3 CenterPos
    {
        get
        {
            return anchor.position;
        }
    }

    /// <summary>
    /// Falls back to the item's own position when it is bound to no state.
    /// </summary>
    public Vector3 RealPos
    {
        get
        {
            if (curState == null)
            {
                return transform.position;
            }
            return curState.transform.position;
        }
    }

    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

}
