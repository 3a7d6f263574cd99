/*
 * Tutorial level helper. It sets the guide step's next step from platform config, uses the
 * sand-clock key on its prop area, and on exit plays the switch effect once before going to the
 * intro screen. With hint support it uses step 11, without both hint and draw it uses step 10, and
 * otherwise the configured value stays.
 */
using UnityEngine;
public class LevelTeach : BaseObject {
	public PropArea propArea;
	public GuideStep fixGuideStep;

	private bool isClicked = false;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		if (Config.SupportHint) {
			fixGuideStep.guideParam.nextStep = 11;
		} else if (!Config.SupportDraw) {
			fixGuideStep.guideParam.nextStep = 10;
		}
    }

	public void OnOutDoor()
    {
        if (isClicked)
            return;
        isClicked = true;
		ObjectControl.instance.ShowSceneSwitchEffect (1, true, OnFinishHandle);
	}

	public void UseProp()
    {
        propArea.TryToUseItem(PropId.SandClockKey, propArea.transform.position);
    }

    void OnFinishHandle()
    {
        GUIControl.ChangeSceneUI(ScreenName.Intro);
        EgoManager.Current.LevelExit (true);
	}
}
