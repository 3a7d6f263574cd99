/*
 * Sizes the orthographic camera so the whole design area (devWidth x devHeight pixels, 100 pixels a
 * world unit) shows on the current screen: the height fits, or the width where the screen is
 * narrower than the design. With adaptByLandscape the screen's longer side counts as its width.
 * The size is worked out on Start, after EgoManager has pushed the design size in.
 */
using UnityEngine;

public class FixCamera : BaseObject
{
	public float devWidth = 1920;
	public float devHeight = 1080;
	public bool adaptByLandscape = true;

	private bool isInit = false;
	private float cameraSize;

	public bool IsInit
	{
		get
		{
			return isInit;
		}
	}

	public float CameraSize
	{
		get
		{
			return cameraSize;
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		Fix();
	}

	private void Fix()
	{
		float w = Screen.width;
		float h = Screen.height;
		if (adaptByLandscape != (w >= h))
		{
			w = Screen.height;
			h = Screen.width;
		}
		cameraSize = FitHeight(devWidth, devHeight, w, h) / 2f / EgoTool.pixelsPerUnit;

		Camera cam = GetComponent<Camera>();
		if (cam == null)
		{
			cam = Camera.main;
		}
		if (cam != null)
		{
			cam.orthographicSize = cameraSize;
		}
		isInit = true;
	}

	/// <summary>
	/// Height in design pixels that the screen must show for the whole design area to fit: the
	/// design height, or more on a screen narrower than the design (AutoFixUIRoot uses it too).
	/// </summary>
	internal static float FitHeight(float devWidth, float devHeight, float screenWidth, float screenHeight)
	{
		float screenAspect = screenWidth / screenHeight;
		if (screenAspect < devWidth / devHeight)
		{
			return devWidth / screenAspect;
		}
		return devHeight;
	}
}
