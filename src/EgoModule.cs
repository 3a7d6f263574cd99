/*
 * Base for game submodules: Init simply runs the overridable OnInitHandle hook.
 */
using UnityEngine;

/// <summary>
/// 游戏子模块基类
/// </summary>
public class EgoModule : BaseObject {

    public void Init() {
        OnInitHandle();
    }

    protected virtual void OnInitHandle() {
    }
}
