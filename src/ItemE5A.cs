/*
 * Draggable puzzle piece that works through its DragAreaE5A. Starting a drag frees its cells,
 * disables its collider, raises its sort order and scales it to full size. Moving reports whether
 * it is over the drop area. Ending drops it into the area or sends it back, then restores collider
 * and sort order. PutInto and PutOut record the covered cells in IntoItems and set scale to 1 when
 * placed or normalScale otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemE5A : EgoDragAndDrop
{
    /// <summary>
    /// Per-piece setup read by GameE5A: whether and where the piece starts placed, the cell it
    /// takes when solved, and whether it may be dragged.
    /// </summary>
    [System.Serializable]
    public class PlaceItem
    {
        public bool putInto = false;
        public Vector2 putIndex = Vector2.zero;
        public Vector2 answerIndex = Vector2.zero;
        public bool controlEnable = true;
    }

    public Transform hover;
    public SpriteRenderer sprite;
    public Transform anchor;
    public Collider2D coll2D;

    [SortingLayer]
    public string selectSortLayer;
    public int selectSortOrder;

    [Header("属性")]
    public DragAreaE5A dropArea;
    /// <summary>
    /// Cell offsets the piece covers relative to its grid index, copied into placeList on awake.
    /// </summary>
    public Vector2[] places;

    public PlaceItem property;

    List<EgoPoint2> placeList = new List<EgoPoint2>();
    public List<EgoPoint2> PlaceList {
        get {
            return this.placeList;
        }
    }

    /// <summary>
    /// Cells the piece occupies, or null while it is not placed.
    /// </summary>
    List<StateItemE5A> intoItems;
    public List<StateItemE5A> IntoItems
    {
        get { return intoItems; }
    }

    bool isDraging = false;
    public bool IsDraging
    {
        get { return isDraging; }
    }

    string normalLayer;
    int normalSortOrder;

    public float normalScale = 0.75f;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Original sorting values, restored when a drag ends.
        normalLayer = this.sprite.sortingLayerName;
        normalSortOrder = this.sprite.sortingOrder;

        foreach (var place in places)
        {
            this.placeList.Add(new EgoPoint2(place.x, place.y));
        }

        UpdateCollider();
    }

    protected override void OnHover(bool isOver)
    {
        base.OnHover(isOver);
        if (isOver)
        {
            SendMessageUpwards("ChooseHandle", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected override void DragBegin(GameObject from)
    {
        base.DragBegin(from);
        this.dropArea.DragBegin(this);
        UpdateCollider(true);

        this.isDraging = true;
        ChangeSortOrder(true);
        // Full size while dragging, whether or not it was placed.
        UpdateScale(true);
    }

    protected override void DragMove(GameObject from, GameObject to)
    {
        base.DragMove(from, to);

        // Hovering over anything other than the drop area clears the area's remembered index.
        if (to != null && this.dropArea.gameObject.Equals(to))
        {
            if (this.dropArea != null)
            {
                dropArea.DropMoveIn(this);
            }
        }
        else
        {
            dropArea.DropMoveOut(this);
        }
    }

    protected override void DragEnd(GameObject from, GameObject to)
    {
        base.DragEnd(from, to);
        if (to != null && this.dropArea.gameObject.Equals(to))
        {
            if (this.dropArea != null)
            {
                dropArea.DropIn(this);
            }
            else
            {
                dropArea.DropOut(this);
            }
        }else
        {
            dropArea.DropOut(this);
        }

        UpdateCollider();
        this.isDraging = false;
        ChangeSortOrder(false);

        // The sound plays whether the drop succeeded or not.
        AudioSystem.PlayAudioWith(AudioId.E5APutItem);
    }

    public void DragBegin()
    {
        // These three methods run a drag without pointer input, using the anchor's screen position
        // as the pointer.
        Vector3 pos = EgoTool.WorldToScreenPos(anchor.position);
        OnDragBeginHandle(pos, pos);
    }

    public void DragMove()
    {
        Vector3 pos = EgoTool.WorldToScreenPos(anchor.position);
        DragMove(gameObject, GetObjectByScreenPos(pos));
    }

    public void DragEnd()
    {
        Vector3 pos = EgoTool.WorldToScreenPos(anchor.position);
        OnDragEndHandle(pos);
    }

    void ChangeSortOrder(bool choose)
    {
        this.sprite.sortingLayerName = choose ? selectSortLayer : normalLayer;
        this.sprite.sortingOrder = choose ? selectSortOrder : normalSortOrder;
    }

    private void UpdateScale()
    {
        UpdateScale(this.intoItems != null);
    }

    private void UpdateScale(bool isBig)
    {
        float scale = isBig ? 1 : this.normalScale;
        this.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void PutInto(Vector2 pos, List<StateItemE5A> items)
    {
        this.intoItems = items;
        this.transform.position = pos;
        UpdateScale();
    }

    public void PutOut()
    {
        PutOut(true);
    }

    public void PutOut(bool reset)
    {
        this.intoItems = null;
        if(reset)
        {
            ResetToOriginalPos();
        }
        UpdateScale();
    }

    protected override void ControlStateChanged()
    {
        base.ControlStateChanged();
        // A piece loses its collider while control is disabled.
        UpdateCollider(!this.ControlEnable);
    }

    void UpdateCollider()
    {
        UpdateCollider(false);
    }

    void UpdateCollider(bool allDisable)
    {
        if (allDisable)
        {
            coll2D.enabled = false;
        }else
        {
            coll2D.enabled = true;
        }
    }
}
