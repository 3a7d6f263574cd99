/*
 * Runs a screen's open/close lifecycle on a target GameObject. ShowScreen activates Target, calls
 * OnShowIng and the showing event, then waits for showEffect to finish or completes at once with
 * OnShowed and the showed event. CloseScreen mirrors this with closeEffect. isOpened is cleared
 * and Target deactivated only when closing actually finishes. The isOpened flag makes repeated
 * show or close calls no-ops.
 */
using UnityEngine;
using Prinebex;

/// <summary>
/// EgoScreen
/// </summary>
public class EgoScreen : BaseObject
{
	/// <summary>
	/// 显示用的gameobject，不设置的话就是本身
	/// </summary>
	public GameObject target;

	/// <summary>
	/// 屏幕启动时调用
	/// </summary>
	public delegate void ScreenHandle ();

	public event ScreenHandle On_ShowingHandle;

	public event ScreenHandle On_ShowedHandle;

	public event ScreenHandle On_ClosingHandle;

	public event ScreenHandle On_ClosedHandle;

	[Header("属性")]
	/// <summary>
	/// screenName
	/// </summary>
	public ScreenName screenName;

	/// <summary>
	/// 开启效果，不指定的话就没有效果
	/// </summary>
	public BaseEffect showEffect;

	/// <summary>
	/// 关闭效果
	/// </summary>
	public BaseEffect closeEffect;

	/// <summary>
	/// 是否开启状态
	/// </summary>
	private bool isOpened;

	/// <summary>
	/// 是否开启状态
	/// </summary>
	public bool IsOpened {

		get {

			return isOpened;

		}

	}

	/// <summary>
	/// 显示的gameobject
	/// </summary>
	public GameObject Target {

		get {

			// Falls back to this component's own GameObject and caches it in target.
			if (target == null) {

				target = gameObject;

			}

			return target;

		}

	}
	
	/// <summary>
	/// OpenScreen
	/// </summary>
	public void OpenScreen ()
	{
		ShowScreen ();
	}

	/// <summary>
	/// ShowScreen
	/// 显示界面
	/// </summary>
	/// <param name="arg">Argument.</param>
	public void ShowScreen (params object[] arg)
	{
		if (isOpened) {

			return;

		}

		// Set before any effect runs, so a second ShowScreen while the show effect is still
		// playing returns early.
		isOpened = true;
		
		SetShow (arg);
	}
	
	/// <summary>
	/// 关闭界面，注意以前关闭的接口：Clear()，重命名为了CloseScene。
	/// </summary>
	public void CloseScreen ()
	{
		if (!isOpened) {

			return;

		}

		OnClosing ();

		if (On_ClosingHandle != null) {

			On_ClosingHandle ();

		}

		SetClose ();
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void BackScreen ()
	{
		if (!isOpened) {

			return;

		}

		OnBackScreenHandle ();
	}

	protected virtual void OnBackScreenHandle ()
	{
		
	}

	private void SetShow (params object[] arg)
	{
		// Detaching both completion callbacks first means a handler is never added twice, and each
		// effect's finish triggers only the current step.
		RemoveHandles ();

		Target.SetActive (true);

		OnShowIng (arg);

		if (On_ShowingHandle != null) {

			On_ShowingHandle ();

		}
		
		if (showEffect != null) {

			showEffect.On_FinishedHandle += Showed;

			showEffect.Play (true);

		} else {

			Showed ();

		}
	}

	private void Showed ()
	{
		RemoveHandles ();
		
		OnShowed ();

		if (On_ShowedHandle != null) {

			On_ShowedHandle ();

		}

	}
	
	private void SetClose ()
	{
		RemoveHandles ();
		
		if (closeEffect != null) {
			
			closeEffect.On_FinishedHandle += CloseMe;
			
			closeEffect.Play (true);
			
		} else {
			
			CloseMe ();
			
		}
	}

	private void RemoveHandles ()
	{
		if (showEffect != null) {

			showEffect.On_FinishedHandle -= Showed;
			
		}
		
		if (closeEffect != null) {
			
			closeEffect.On_FinishedHandle -= CloseMe;
			
		}
	}

	private void CloseMe ()
	{
		RemoveHandles ();

		isOpened = false;

		Target.SetActive (false);
		
		OnClosed ();
		
		if (On_ClosedHandle != null) {

			On_ClosedHandle ();

		}

	}
	
	protected virtual void OnShowIng (params object[] arg)
	{
		
	}
	
	protected virtual void OnShowed ()
	{
		
	}
	
	protected virtual void OnClosing ()
	{
		
	}
	
	protected virtual void OnClosed ()
	{
		
	}
}
