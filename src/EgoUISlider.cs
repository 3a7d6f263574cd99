/*
 * A slider worked by NGUI's press and drag messages from UICamera. The thumb moves between fromPos
 * and toPos (this object's local space) as value goes from 0 to 1; a press or drag puts the value
 * where the pointer lies along that line. With numberOfSteps above 1 the value snaps to that many
 * evenly spaced steps, and CurrentStep reads or sets the step. A change of value runs onChange.
 * Presses are ignored while !ControlEnable; releasing a slide sends DragSlideEnd upwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class EgoUISlider : BaseLevelItem
{
	public Transform thumb;
	public Vector3 fromPos;
	public Vector3 toPos = Vector3.right;
	public int numberOfSteps;

	public List<EventDelegate> onChange = new List<EventDelegate> ();

	private float sliderValue;
	private bool isSliding;
	// the camera that saw the press, so that a slide off the slider is still measured on it
	private Camera slideCamera;

	public float value {
		get {
			return sliderValue;
		}
		set {
			float v = Mathf.Clamp01 (value);
			if (numberOfSteps > 1)
				v = Mathf.Round (v * (numberOfSteps - 1)) / (numberOfSteps - 1);

			bool changed = v != sliderValue;
			sliderValue = v;
			ForceUpdate ();

			if (changed)
				EventDelegate.Execute (onChange);
		}
	}

	/// <summary>
	/// Example: with 5 steps, step 3 is the value 0.75.
	/// </summary>
	public int CurrentStep {
		get {
			return Mathf.RoundToInt (sliderValue * (numberOfSteps - 1));
		}
		set {
			this.value = (float)value / (numberOfSteps - 1);
		}
	}

	/// <summary>
	/// Puts the thumb where the current value places it.
	/// </summary>
	public void ForceUpdate ()
	{
		thumb.position = transform.TransformPoint (Vector3.Lerp (fromPos, toPos, sliderValue));
	}

	private void OnPress (bool isPressed)
	{
		if (isPressed) {
			if (!ControlEnable)
				return;
			isSliding = true;
			slideCamera = UICamera.currentCamera;
			SlideTo (UICamera.lastEventPosition);
		} else if (isSliding) {
			isSliding = false;
			SendMessageUpwards ("DragSlideEnd", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnDrag (Vector2 delta)
	{
		if (isSliding && ControlEnable)
			SlideTo (UICamera.lastEventPosition);
	}

	private void SlideTo (Vector2 screenPos)
	{
		Vector3 worldPos = slideCamera.ScreenToWorldPoint (screenPos);
		Vector2 local = transform.InverseTransformPoint (worldPos);
		Vector2 line = toPos - fromPos;

		value = Vector2.Dot (local - (Vector2)fromPos, line) / line.sqrMagnitude;
	}
}
