/*
 * A sprite button driven by EgoInput's tap callbacks: pressing swaps to the down sprite and
 * releasing swaps back to normal. Down, up and click each play their sound, switch on their
 * trigger objects and raise their event. The pressed flag resets on awake and on enable, so a
 * button hidden mid-press comes back unpressed. JokeTapDown shows the pressed look briefly without
 * any input.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(SpriteRenderer))]
public class EgoButton : EgoInput
{

    public delegate void TapHandle();
    public event TapHandle On_DownHandle;
    public event TapHandle On_UpHandle;
    public event TapHandle On_ClickHandle;

    private SpriteRenderer sp;
    public Sprite normal;
    public Sprite down;

    public TriggerObject[] downTriggers;
    public TriggerObject[] upTriggers;
    public TriggerObject[] clickTriggers;

    public AudioClip downAudio;
    public AudioClip upAudio;
    public AudioClip tapAudio;

    private bool isTapDown = false;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Cached before UpdateBtnState, which needs it; RequireComponent keeps a SpriteRenderer on
        // the object.
        sp = GetComponent<SpriteRenderer>();
        UpdateBtnState(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateBtnState(false);
    }

    protected override void OnTapDown(Vector2 fingerPos)
    {
        base.OnTapDown(fingerPos);
        //Play Audio
        EgoTool.PlayAudio(downAudio);
        UpdateBtnState(true);
        EgoTool.TurnTriggers(downTriggers, true);
        if (On_DownHandle != null) On_DownHandle();
    }

    protected override void OnTapUp(Vector2 fingerPos, float timeHeldDown)
    {
        base.OnTapUp(fingerPos, timeHeldDown);
        //Play Audio
        EgoTool.PlayAudio(upAudio);
        UpdateBtnState(false);
        EgoTool.TurnTriggers(upTriggers, true);
        if (On_UpHandle != null) On_UpHandle();
    }

    protected override void OnTapClick(Vector2 fingerPos, int tapCount)
    {
        base.OnTapClick(fingerPos, tapCount);
        //Play Audio
        EgoTool.PlayAudio(tapAudio);
        // A click leaves the sprite alone; only down and up change it.
        EgoTool.TurnTriggers(clickTriggers, true);
        if (On_ClickHandle != null) On_ClickHandle();
    }

    protected void UpdateBtnState(bool isDown)
    {
        isTapDown = isDown;
        sp.sprite = isDown ? down : normal;
    }

    public void JokeTapDown()
    {
        // Stopping by name first restarts the flash instead of running two at once. Repeated calls
        // therefore keep the button down until 0.2 seconds after the last one, and IsTapDown reads
        // true for that time.
        StopCoroutine("PlayTapState");
        StartCoroutine("PlayTapState");
    }

    private IEnumerator PlayTapState()
    {
        UpdateBtnState(true);
        yield return new WaitForSeconds(.2f);
        UpdateBtnState(false);
    }

    public bool IsTapDown { get { return isTapDown; } }
}
