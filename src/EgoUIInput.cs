/*
 * Base class of empty virtual handlers for click, hover, press, select, scroll, drag, drop, key,
 * tooltip and pan input; subclasses override only the ones they need.
 */
using UnityEngine;

/// <summary>
/// EgoUIInput
/// </summary>
public class EgoUIInput : BaseObject
{
	public virtual bool isEnabled
	{
		// Reads and writes the component's enabled flag; being virtual, it lets subclasses add
		// behaviour when input is toggled.
		get { return base.enabled; }
		set { base.enabled = value; }
	}

	protected virtual void OnClick ()
	{
		
	}

	protected virtual void OnDoubleClick ()
	{
		
	}

	protected virtual void OnHover (bool isOver)
	{
		
	}

	protected virtual void OnPress (bool isPressed)
	{
		
	}

	protected virtual void OnSelect (bool selected)
	{
		
	}

	protected virtual void OnScroll (float delta)
	{
		
	}

	protected virtual void OnDragStart ()
	{
		
	}

	protected virtual void OnDrag (Vector2 delta)
	{
		
	}

	protected virtual void OnDragOver ()
	{
		
	}

	protected virtual void OnDragOut ()
	{
		
	}

	protected virtual void OnDragEnd ()
	{
		
	}

	protected virtual void OnDrop (GameObject go)
	{
		
	}

	protected virtual void OnKey (KeyCode key)
	{
		
	}

	protected virtual void OnTooltip (bool show)
	{
		
	}

	protected virtual void OnPan (Vector2 delta)
	{
		
	}
}
