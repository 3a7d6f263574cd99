/*
 * Drives a Spine machine whose look follows three unlock flags: repaired, egg placed and egg
 * pressed. UpdateNormal picks the idle loop from the saved flags, and it runs again whenever the
 * egg-placing game unlocks. A click plays a one-shot action chosen by egg and repair state, and
 * only with both flags set does finishing that action unlock the egg-press game. While an action
 * plays, otherArea is hidden and further clicks are ignored.
 */
using Spine.Unity;
using UnityEngine;

public class EggMechine_F2 : BaseObject 
{
    public SkeletonAnimation skAnim;
    public GameId repairGameId;
    public GameId eggUseGameId;
    public GameId eggPressGameId;
    public GameObject otherArea;
    public GameObject pressedObj;

    [SpineAnimation("", "skAnim")]
    public string idle_noEgg;

    [SpineAnimation("", "skAnim")]
    public string idle_hasEgg;

    [SpineAnimation("", "skAnim")]
    public string idle_eggPressed;

    [SpineAnimation("", "skAnim")]
    public string act_noEgg_notRepaired;

    [SpineAnimation("", "skAnim")]
    public string act_noEgg_Repaired;

    [SpineAnimation("", "skAnim")]
    public string act_hasEgg_notRepaired;

    [SpineAnimation("", "skAnim")]
    public string act_hasEgg_Repaired;

    SKAnimCtl skAnimCtl;
    /// <summary>
    /// True from a click until the action animation's finish callback runs, so clicks cannot
    /// overlap.
    /// </summary>
    bool isOn;

    protected override void OnAwake()
    {
        base.OnAwake();
        skAnimCtl = new SKAnimCtl(skAnim);
    }

    protected override void OnStart()
    {
        base.OnStart();
        UpdateNormal();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UserData.On_UnlockGame += OnUnlockGame;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserData.On_UnlockGame -= OnUnlockGame;
    }

    void OnUnlockGame(GameId id)
    {
        if (id == eggUseGameId)
        {
            UpdateNormal();
        }
    }

    public void ClickMechine()
    {
        // Once the egg has been pressed, the machine never reacts to clicks again.
        if (IsGameUnlock(eggPressGameId))
        {
            return;
        }

        if (isOn)
        {
            return;
        }

        isOn = true;
        ShowOtherArea(false);

        string _actName=string.Empty;
        System.Action _finishAction = MechineFinish;
        bool _hasEgg = IsGameUnlock(eggUseGameId);
        bool _repaired = IsGameUnlock(repairGameId);
        if (_hasEgg)
        {
            _actName = _repaired ? act_hasEgg_Repaired : act_hasEgg_notRepaired;
        }
        else
        {
            _actName = _repaired ? act_noEgg_Repaired : act_noEgg_notRepaired;
        }

        // For example, with the egg placed but the machine not repaired, act_hasEgg_notRepaired
        // plays and ends in MechineFinish, and all flags stay as they were.
        if (_hasEgg && _repaired)
        {
            _finishAction = PressedFinish;
        }

        AudioId _audioId = _repaired ? AudioId.F2ARepairSk : AudioId.F2ANotRepairSk;
        AudioSystem.PlayAudioWith(_audioId);

        skAnimCtl.PlayAnimation(_actName, false, _finishAction);
    }

    void PressedFinish()
    {
        // Unlocking before MechineFinish makes its UpdateNormal call pick the egg-pressed idle and
        // show pressedObj.
        UserData.UnlockGame(eggPressGameId);
        MechineFinish();
    }

    void MechineFinish()
    {
        ShowOtherArea(true);
        isOn = false;
        UpdateNormal();
    }

    public void UpdateNormal()
    {
        string _act = string.Empty;
        bool _hasEgg = IsGameUnlock(eggUseGameId);
        bool _eggPressed = IsGameUnlock(eggPressGameId);
        // Egg-pressed outranks has-egg, so the pressed idle is used even though the egg flag stays
        // set.
        if (_eggPressed)
        {
            _act = idle_eggPressed;
        }
        else if (_hasEgg)
        {
            _act = idle_hasEgg;
        }
        else
        {
            _act = idle_noEgg;
        }
        skAnimCtl.PlayAnimation(_act, true);
        pressedObj.SetActive(_eggPressed);
    }

    void ShowOtherArea(bool show)
    {
        otherArea.SetActive(show);
    }

    bool IsGameUnlock(GameId gameId)
    {
        return UserData.GameIsUnLock(gameId);
    }
}
