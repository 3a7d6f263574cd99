/*
 * A sprite button that follows NGUI UICamera events: hover, press and drag choose among the
 * normal, hover, pressed and disabled sprites, and a click runs the onClick delegates. Whether it
 * counts as enabled depends on its collider. The static current field names the button whose click
 * delegates are running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EgoUIButton : EgoUIInput
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    /// <summary>
    /// Set only while onClick runs, so handlers can read which button fired; a click that arrives
    /// while it is set is ignored.
    /// </summary>
    static public EgoUIButton current;

    public SpriteRenderer spRender;
    public Sprite normalSprite;
    public Sprite hoverSprite;
    public Sprite pressedSprite;
    public Sprite disabledSprite;

    public bool dragHighlight = false;

    [HideInInspector]
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public override bool isEnabled
    {
        get
        {
            // Enabled means this component is enabled and has an enabled 3D collider or, failing
            // that, an enabled 2D one; with no collider it reads as disabled.
            if (!enabled) return false;
            Collider col = gameObject.GetComponent<Collider>();
            if (col && col.enabled) return true;
            Collider2D b2d = GetComponent<Collider2D>();
            return b2d && b2d.enabled;
        }
        set
        {
            // Toggles the 3D collider if there is one, otherwise the 2D collider, and only with
            // neither does it toggle this component. After a collider change, every EgoUIButton on
            // the object shows Normal or Disabled.
            if (isEnabled != value)
            {
                Collider col = gameObject.GetComponent<Collider>();
                if (col != null)
                {
                    col.enabled = value;
                    EgoUIButton[] buttons = GetComponents<EgoUIButton>();
                    foreach (EgoUIButton button in buttons) button.SetState(value ? State.Normal : State.Disabled, false);
                }
                else
                {
                    Collider2D b2d = GetComponent<Collider2D>();
                    if (b2d != null)
                    {
                        b2d.enabled = value;
                        EgoUIButton[] buttons = GetComponents<EgoUIButton>();
                        foreach (EgoUIButton button in buttons) button.SetState(value ? State.Normal : State.Disabled, false);
                    }
                    else
                    {
                        enabled = value;
                    }
                }
            }
        }
    }

    protected override void OnEnable()
    {
        if (isEnabled)
        {
            // Syncs the sprite to whether the pointer is already over this object.
            OnHover(UICamera.hoveredObject == gameObject);
        }
        else
        {
            SetState(State.Disabled, true);
        }
    }

    protected override void OnDragOver()
    {
        // Shows Pressed when a drag comes back over the button the touch started on, or over any
        // button when dragHighlight is set; OnDragOut reverts under the same test.
        if (isEnabled && (dragHighlight || UICamera.currentTouch.pressed == gameObject))
        {
            SetState(State.Pressed, false);
        }
    }

    protected override void OnDragOut()
    {
        if (isEnabled && (dragHighlight || UICamera.currentTouch.pressed == gameObject))
        {
            SetState(State.Normal, false);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        // Touch IDs -2 and -3 are NGUI's right and middle mouse buttons, so only touches and the
        // left button click.
        if (current == null && isEnabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }


    protected override void OnHover(bool isOver)
    {
        base.OnHover(isOver);
        if (isEnabled)
        {
            SetState(isOver ? State.Hover : State.Normal, false);
        }
    }

    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        if (isEnabled && UICamera.currentTouch != null)
        {
            // On release over the same object, controllers show Hover, and the mouse shows Hover
            // only while still hovering; otherwise Normal. A release elsewhere always shows
            // Normal.
            if (isPressed)
            {
                SetState(State.Pressed, false);
            }
            else if (UICamera.currentTouch.current == gameObject)
            {
                // Button gets a highlight state when the same game object is both pressed and released over it
                if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
                {
                    SetState(State.Hover, false);
                }
                else if (UICamera.currentScheme == UICamera.ControlScheme.Mouse && UICamera.hoveredObject == gameObject)
                {
                    SetState(State.Hover, false);
                }
                else
                {
                    SetState(State.Normal, false);
                }
            }
            else
            {
                SetState(State.Normal, false);
            }
        }
    }

    public void FakeDown()
    {
        // Does nothing in edit mode or while this component is disabled; a repeat call restarts
        // the 0.25 second pressed flash.
        if (!Application.isPlaying) return;
        if (!enabled) return;
        StopCoroutine("FakeDownHandle");
        StartCoroutine("FakeDownHandle");
    }

    private IEnumerator FakeDownHandle()
    {
        SetState(State.Pressed, true);
        yield return new WaitForSeconds(.25f);
        SetState(State.Normal, true);
    }

    private void SetState(State state, bool immediate)
    {
        if (spRender != null)
        {
            switch (state)
            {
                case State.Normal: SetSprite(normalSprite); break;
                // Only Hover falls back to the normal sprite when its own is missing; Pressed and
                // Disabled assign their sprites as set.
                case State.Hover: SetSprite((hoverSprite == null) ? normalSprite : hoverSprite); break;
                case State.Pressed: SetSprite(pressedSprite); break;
                case State.Disabled: SetSprite(disabledSprite); break;
            }
        }
    }

    #region Set
    protected void SetSprite(Sprite sp)
    {
        // Skips the assignment when the renderer already shows this sprite.
        if (spRender != null && spRender.sprite != sp)
        {
            spRender.sprite = sp;
        }
    }
    #endregion


}
