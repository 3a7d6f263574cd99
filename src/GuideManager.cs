/*
 * Runs the first-play guide, a chain of numbered steps. GuideStart begins at firstStep and
 * announces the start; each GuideStep shows its tip while its number is the current step and,
 * when clicked, moves the guide on to its next step. A next step of 0 or less ends the guide and
 * announces the stop.
 */

public class GuideManager : BaseObject
{
	public delegate void GuideStartHandle();
	public delegate void GuideStopHandle();

	public static event GuideStartHandle On_GuideStartHandle;
	public static event GuideStopHandle On_GuideStopHandle;

	public int firstStep = 1;

	private static GuideManager instance;
	private bool inGuide = false;
	private int currentStep = 0;

	public static GuideManager Instance
	{
		get
		{
			return instance;
		}
	}

	public bool InGuide
	{
		get
		{
			return inGuide;
		}
	}

	public int CurrentStep
	{
		get
		{
			return currentStep;
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		instance = this;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (instance == this)
		{
			instance = null;
		}
	}

	public void GuideStart()
	{
		inGuide = true;
		currentStep = firstStep;
		if (On_GuideStartHandle != null)
		{
			On_GuideStartHandle();
		}
	}

	public void GotoStep(int step)
	{
		if (step <= 0)
		{
			GuideStop();
			return;
		}
		currentStep = step;
	}

	public void GuideStop()
	{
		if (!inGuide)
		{
			return;
		}
		inGuide = false;
		currentStep = 0;
		if (On_GuideStopHandle != null)
		{
			On_GuideStopHandle();
		}
	}
}
