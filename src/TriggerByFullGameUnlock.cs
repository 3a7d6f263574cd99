/// <summary>
/// On turn-on, opens the trial window in place of the base action until the full game is unlocked.
/// </summary>
public class TriggerByFullGameUnlock : EgoMessage
{
    protected override void TurnOnHandle()
    {
        if (!UserData.IsFullGameUnlocked)
        {
            GUIControl.OpenWindow(ScreenName.Trial);
        }
        else
        {
            base.TurnOnHandle();
        }
    }
}
