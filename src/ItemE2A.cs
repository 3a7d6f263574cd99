/*
 * Movable piece on a grid of StateE2A cells. MoveIn ties it to a cell and then either snaps there
 * or tweens there. After a tween it refreshes its look, sends CheckUnlock upward and plays a sound
 * if it matches. Its icon is light when its itemType equals the cell's type and dark otherwise,
 * and an arrow cell turns its arrow to that direction. Clicks go up as ClickItem only while
 * control is enabled and no move or arrow rotation is running, and MoveToFinish and
 * RotateArrowFinish clear those flags.
 */
using UnityEngine;

public class ItemE2A : BaseLevelItem
{
    /// <summary>
    /// Each value times 90 gives the arrow's local z angle: up 0, left 90, down 180, right 270.
    /// </summary>
    public enum Direction
    {
        none = -1,
        up = 0,
        left = 1,
        down = 2,
        right = 3,
    }

    public SpriteRenderer icon;
    public Sprite[] lightIcons;
    public Sprite[] darkIcons;
    public StateE2A.ItemType itemType = StateE2A.ItemType.red;
    public Direction direction = Direction.up;
    public Transform arrow;
    public TweenRotation arrowRotTween;
    public Vector2 initIndex = Vector2.zero;
    public TweenPosition tweenPos;


    private Sprite lightIcon;
    private Sprite darkIcon;
    private StateE2A curState;
    private Direction curDir = Direction.up;
    private EgoPoint2 curIndex;

    private bool isArrowRotate;

    private bool isMoving;

    protected override void OnAwake()
    {
        base.OnAwake();
        // The integer value of itemType indexes both sprite arrays, so red (1) reads element 1.
        lightIcon = lightIcons[(int)this.itemType];
        darkIcon = darkIcons[(int)this.itemType];
        tweenPos.worldSpace = true;

        curDir = direction;
    }

    public void OnClick()
    {
        if (!ControlEnable) return;
        if (isArrowRotate) return;
        if (isMoving) return;

        SendMessageUpwards("ClickItem", this, SendMessageOptions.DontRequireReceiver);
    }

    public bool IsRight
    {
        get {
            if (this.curState == null) return false;
            return this.itemType == curState.itemType;
        }
    }

    public Direction CurrentDir {
        get {
            return this.curDir;
        }
    }

    public EgoPoint2 CurrentIndex {
        get {
            return this.curIndex;
        }
    }

    /// <summary>
    /// Callback for the current MoveTo tween, run once when MoveToFinish is called.
    /// </summary>
    private System.Action moveToFinishHandle;

    public void MoveIn(StateE2A state, EgoPoint2 index, bool useTween)
    {
        // Leaving the previous cell clears that cell's inItem.
        if (this.curState != null)
        {
            this.curState.MoveOut();
        }

        this.curIndex = index;
        this.curState = state;
        // Stops any running position tween before a new move or snap.
        this.tweenPos.enabled = false;

        if (useTween)
        {
            MoveTo(state.transform.position, CheckState);
        }else
        {
            this.transform.position = state.transform.position;
            UpdateState();
        }
    }

    public void MoveToFinish()
    {
        this.isMoving = false;
        // Copied and cleared before the call because the handler may call MoveTo, which stores a
        // new handler, as CanNotMove's does for the return leg.
        var handle = this.moveToFinishHandle;
        this.moveToFinishHandle = null;
        if (handle != null)
            handle();
    }

    private void CheckState()
    {
        UpdateState();
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);

        if(this.IsRight)
        {
            AudioSystem.PlayAudioWith(AudioId.E2AItemRight);
        }
    }

    [ContextMenu("UpdateIcon")]
    public void UpdateIcon()
    {
        // Editor helper: force true redraws the arrow even when curDir already equals direction.
        icon.sprite = darkIcons[(int)this.itemType];
        this.ChangeDirection(direction, false, true);
    }

    private void UpdateArrow()
    {
        this.ChangeDirection(direction, false);
    }

    private void UpdateState()
    {
        this.icon.sprite = IsRight?lightIcon:darkIcon;

        if (this.curState != null)
        {
            switch (this.curState.itemType)
            {
                case StateE2A.ItemType.arrowDown:
                    ChangeDirection(Direction.down, true);
                    break;
                case StateE2A.ItemType.arrowUp:
                    ChangeDirection(Direction.up, true);
                    break;
                case StateE2A.ItemType.arrowRight:
                    ChangeDirection(Direction.right, true);
                    break;
                case StateE2A.ItemType.arrowLeft:
                    ChangeDirection(Direction.left, true);
                    break;
            }
        }
    }

    public void ChangeDirection(Direction dir, bool useTween)
    {
        ChangeDirection(dir, useTween, false);
    }

    public void ChangeDirection(Direction dir, bool useTween, bool force)
    {
        // An unchanged direction is skipped unless forced, so no tween or sound repeats.
        if (curDir == dir && !force) return;
        curDir = dir;

        float angle = (int)dir  * 90;
        arrowRotTween.enabled = false;
        if (useTween)
        {
            this.isArrowRotate = true;
            Vector3 from = arrow.localEulerAngles;
            Vector3 to = new Vector3(0, 0, angle);
            from.z = EgoTool.GetNearestRotation(to.z, from.z);
            arrowRotTween.from = from;
            arrowRotTween.to = to;

            EgoTool.ReplayUITweener(arrowRotTween, true);

            AudioSystem.PlayAudioWith(AudioId.E2AArrowChange);
        }else
        {
            ExtraTransform.SetLocalAngleZ(arrow, angle);
        }
    }

    public void RotateArrowFinish()
    {
        isArrowRotate = false;
    }

    /// <summary>
    /// Turns the arrow back to the configured direction with a tween and detaches the piece from
    /// its cell; its position is not changed here.
    /// </summary>
    public void Replay()
    {
        this.isMoving = false;
        ChangeDirection(direction, true);

        if (this.curState != null)
        {
            this.curState.MoveOut();
            this.curState = null;
        }
    }

    /// <summary>
    /// Starts from the current position rather than pos, nudges 0.15 units toward dir, then tweens
    /// back. Example: facing up at y 2, it moves to y 2.15 and returns to y 2.
    /// </summary>
    public void CanNotMove(Vector3 pos, Direction dir)
    {
        pos = transform.position;

        Vector2 tempSize = new Vector2(0.3f, 0.3f);
        switch (dir)
        {
            case Direction.down:
                pos.y -= tempSize.y * 0.5f;
                break;
            case Direction.up:
                pos.y += tempSize.y * 0.5f;
                break;
            case Direction.right:
                pos.x += tempSize.x * 0.5f;
                break;
            case Direction.left:
                pos.x -= tempSize.x * 0.5f;
                break;
        }

        Vector3 cachePos = transform.position;
        MoveTo(pos, () =>
        {
            MoveTo(cachePos, null);
        });
    }

    void MoveTo(Vector3 pos, System.Action finishHandle)
    {
        this.moveToFinishHandle = finishHandle;
        this.isMoving = true;

        // Starting from the current position lets a new move begin in the middle of a running
        // tween.
        tweenPos.from = transform.position;
        tweenPos.to = pos;
        EgoTool.ReplayUITweener(tweenPos, true);
    }
}
