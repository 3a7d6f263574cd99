/*
 * Opens or closes the window named windowName through GUIControl, without closing any other
 * window.
 */
using UnityEngine;

public class WindowControll : BaseObject
{
	public ScreenName windowName;
	
	/// <summary>
	/// OpenWindow
	/// </summary>
	public void Show ()
	{
		GUIControl.OpenWindow (windowName);
	}

	public void Close ()
	{
		GUIControl.CloseWindow (windowName);
	}
}
