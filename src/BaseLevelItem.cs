/// <summary>
/// Stores a control-enabled flag, calling an overridable hook on every assignment.
/// </summary>
public class BaseLevelItem : BaseObject
{
	private bool controlEnable = true;

	public bool ControlEnable {
		get {
			return controlEnable;
		}
		set {
			controlEnable = value;
			ControlStateChanged ();
		}
	}

	protected virtual void ControlStateChanged ()
	{
	}
}
