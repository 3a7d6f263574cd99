/*
 * On iPhone X, adds the configured offsets once at Start to the absolute values of an anchored
 * widget's four anchors, then reapplies the anchors. The widget defaults to the one on this
 * object.
 */
using UnityEngine;

/// <summary>
/// NGUIWidgetFixForIPX
/// </summary>
public class NGUIWidgetFixForIPX : BaseObject
{
	/// <summary>
	/// widget
	/// </summary>
	public UIWidget widget;

	[Header("属性")]
	/// <summary>
	/// widget will be offseted for iphoneX
	/// </summary>
	public int offsetLeft;

	public int offsetRight;

	public int offsetBottom;

	public int offsetTop;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		if (widget == null) {
			
			widget = GetComponent<UIWidget>();
			
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();

		// Non-anchored widgets are left alone, since their anchor offsets would have no effect.
		if (EgoManager.IsIPhoneX () && widget != null && widget.isAnchored) {

			widget.leftAnchor.absolute += offsetLeft;

			widget.rightAnchor.absolute += offsetRight;

			widget.bottomAnchor.absolute += offsetBottom;
			
			widget.topAnchor.absolute += offsetTop;

			widget.UpdateAnchors ();

		}
	}
}
