/*
 * Tracks two Spine animations through their events: whether the bird and the xiyi figure are each
 * inside an area. While the xiyi animation is on, every frame checks that both are in the area and
 * unlocks birdScareGameId once. Clicking the bird restarts its sequence unless the xiyi or scared
 * animation is running. Clicking xiyi needs xiyiClickGameId already unlocked and starts the xiyi
 * animation. On start, the idle figure and click area are shown or hidden from that same unlock
 * state.
 */
using UnityEngine;
using Spine;

public class E0_1Xiyi : BaseObject
{
    public SequenceSKAnimTrigger birdTrigger;
    public SKAnimTrigger birdScaredTrigger;
    public SKAnimTrigger xiyiTrigger;
    public SKAnimTrigger xiyiNormalTrigger;

    public GameId birdScareGameId;
    public GameId xiyiClickGameId;
    public AnimationId xiyiClickAnimId;

    public GameObject clickArea;

    private bool isBirdInArea = false;
    private bool isXiyiInArea = false;

    override protected void OnStart()
    {
        base.OnStart();

        CheckXiyiShow();

        // Handlers are added here and removed in OnDestroy, which checks each controller for null
        // first.
        birdTrigger.SkAnimCtl.AddEventHandle(OnBirdEvent);
        xiyiTrigger.SkAnimCtl.AddEventHandle(OnXiyiEvent);
    }

    override protected void OnDestroy()
    {
        base.OnDestroy();

        if (birdTrigger.SkAnimCtl != null)
        {
            birdTrigger.SkAnimCtl.RemoveEventHandle(OnBirdEvent);
        }

        if (xiyiTrigger.SkAnimCtl != null)
        {
            xiyiTrigger.SkAnimCtl.RemoveEventHandle(OnXiyiEvent);
        }
    }

    private void OnBirdEvent(TrackEntry trackEntry, Spine.Event e)
    {
        string evName = e.Data.Name;

        switch (evName)
        {
            // Only this event sets the flag. It is cleared in ClickBird before the sequence
            // replays.
            case "birdinarea":
                isBirdInArea = true;
                break;
        }
    }

    private void OnXiyiEvent(TrackEntry trackEntry, Spine.Event e)
    {
        string evName = e.Data.Name;

        switch (evName)
        {
            case "inarea":
                isXiyiInArea = true;
                break;
            case "outarea":
                isXiyiInArea = false;
                break;
        }
    }

    void Update()
    {
        // The check runs every frame, but only while the xiyi trigger is on.
        if(xiyiTrigger.IsTurnOn)
        {
            CheckBirdScare();
        }
    }

    private void CheckBirdScare()
    {
        if (isXiyiInArea && isBirdInArea && !UserData.GameIsUnLock(birdScareGameId))
        {
            UserData.UnlockGame(birdScareGameId);
        }
    }

    public void ClickBird()
    {
        if (xiyiTrigger.IsTurnOn)
        {
            return;
        }

        if(birdScaredTrigger.IsTurnOn)
        {
            return;
        }

        // Clears the flag before restarting so an earlier pass of the bird does not count.
        isBirdInArea = false;

        birdTrigger.TurnOn();
    }

    public void ClickXiyi()
    {
        if(!UserData.GameIsUnLock(xiyiClickGameId))
        {
            return;
        }

        if (xiyiTrigger.IsTurnOn)
        {
            return;
        }

        // Hides the click area so the animation cannot be started twice.
        clickArea.SetActive(false);
        xiyiTrigger.TurnOn();
        UserData.UnlockGame(xiyiClickGameId, false);
        UserData.AnimationPlayed(xiyiClickAnimId, false);
    }

    private void CheckXiyiShow()
    {
        if(UserData.GameIsUnLock(xiyiClickGameId))
        {
            xiyiNormalTrigger.TurnOn();
            clickArea.SetActive(true);
        }
        else
        {
            xiyiNormalTrigger.TurnOff();
            clickArea.SetActive(false);
        }
    }
}
