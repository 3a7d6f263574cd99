/*
 * Intro scene that fades in on show and, on click, plays the scene switch effect, then loads
 * Config.FIRST_LEVEL once it finishes.
 */
using UnityEngine;

using QUARORIO;
using QUARORIO.Analytics;

public class IntroScene : EgoScene
{
    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        EffectManager.DarkToLight();
    }

    public void OnClick()
    {
        ObjectControl.instance.ShowSceneSwitchEffect(1.0f, true, OnFinishHandle);
    }

    private void OnFinishHandle()
    {
        EgoManager.Current.GotoLevel(Config.FIRST_LEVEL);
    }
}
