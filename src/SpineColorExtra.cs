/*
 * Stores a colour and applies it to a Spine skeleton at Start or whenever ChangeColor is called.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Spine颜色，方便模拟Opacity和Tint
/// </summary>
public class SpineColorExtra : BaseObject {

	public SkeletonAnimation skAnim;

	[Header("属性")]
	public Color color = Color.white;

	Color oldColor = Color.white;

	#region function

	protected override void OnAwake ()
	{
		base.OnAwake ();
		if (skAnim == null) {
			skAnim = GetComponent<SkeletonAnimation> ();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		UpdateColor ();
	}

	void UpdateColor ()
	{
		// oldColor starts as white, so the default white is never pushed at Start.
		if (oldColor.Equals (color)) {
			return;
		}
		ChangeColor (color);
	}

	public void ChangeColor (Color color)
	{
		this.color = color;
		// The colour field is stored even without a skeleton, but oldColor only changes once the
		// colour is actually applied.
		if (skAnim != null && skAnim.Skeleton != null) {
			oldColor = color;
			skAnim.Skeleton.SetColor (color);
		}
	}

	#endregion
}
