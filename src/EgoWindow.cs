using UnityEngine;

/// <summary>
/// EgoWindow
/// </summary>
public class EgoWindow : EgoScreen
{
	public delegate void WindowStateHandle (ScreenName name, bool isShow);

	public static event WindowStateHandle On_WindowStateHandle;

	[Header("EgoWindow")]
	/// <summary>
	/// child
	/// </summary>
	public GameObject child;

	private UIPanel windowPanel;

	/// <summary>
	/// Gets the depth.
	/// </summary>
	/// <value>The depth.</value>
	public int Depth {

		get {

			if (windowPanel != null) {

				return windowPanel.depth;

			}

			return 0;

		}
		
	}

	/// <summary>
	/// Gets the name of the sorting layer.
	/// </summary>
	/// <value>The name of the sorting layer.</value>
	public string SortingLayerName {

		get {
			
			if (windowPanel != null) {
				
				return windowPanel.sortingLayerName;
				
			}
			
			return string.Empty;
			
		}
		
	}

	/// <summary>
	/// Gets the sorting layer order.
	/// </summary>
	/// <value>The sorting layer order.</value>
	public int SortingLayerOrder {

		get {
			
			if (windowPanel != null) {
				
				return windowPanel.sortingOrder;
				
			}
			
			return 0;
			
		}

	}

	[Header("属性")]
	[Tooltip("模态窗口")]
	/// <summary>
	/// model
	/// </summary>
	public bool model = true;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		if (child != null) {
			
			windowPanel = child.GetComponent<UIPanel>();
			
		}

	}

	protected override void OnShowIng (params object[] arg)
	{
		base.OnShowIng (arg);

		WindowStateChange (true);
	}
	
	protected override void OnClosing ()
	{
		base.OnClosing ();
		
		WindowStateChange (false);

	}

	protected override void OnBackScreenHandle ()
	{
		base.OnBackScreenHandle ();

		CloseScreen ();
	}

	private void WindowStateChange (bool show)
	{
		if (On_WindowStateHandle != null) {

			On_WindowStateHandle(screenName, show);

		}
	}
}
