/*
 * A switch that scene logic turns on and off. TurnOn is refused while CanTurnOn is false: by
 * default when the trigger is already on and multiTurnOn is not set. Otherwise it records the on
 * state and runs TurnOnHandle. TurnOff mirrors it with multiTurnOff, CanTurnOff and
 * TurnOffHandle. The base handles cancel this trigger's pending Invoke calls, so every turn
 * starts from a clean state.
 */

public class TriggerObject : BaseObject
{
	public bool multiTurnOn = false;
	public bool multiTurnOff = false;

	protected bool isTurnOn = false;

	public bool IsTurnOn
	{
		get
		{
			return isTurnOn;
		}
	}

	protected virtual bool CanTurnOn
	{
		get
		{
			return multiTurnOn || !isTurnOn;
		}
	}

	protected virtual bool CanTurnOff
	{
		get
		{
			return multiTurnOff || isTurnOn;
		}
	}

	public void TurnOn()
	{
		if (!CanTurnOn)
		{
			return;
		}
		isTurnOn = true;
		TurnOnHandle();
	}

	public void TurnOff()
	{
		if (!CanTurnOff)
		{
			return;
		}
		isTurnOn = false;
		TurnOffHandle();
	}

	protected virtual void TurnOnHandle()
	{
		DeleteInvokes();
	}

	protected virtual void TurnOffHandle()
	{
		DeleteInvokes();
	}

	protected void DeleteInvokes()
	{
		CancelInvoke();
	}
}
