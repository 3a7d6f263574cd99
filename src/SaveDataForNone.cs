/*
 * Save data backend whose load and save do nothing, so data stays only in memory and no load
 * callback fires.
 */
using UnityEngine;
/// <summary>
/// 什么也不存,只是占位用
/// </summary>
public class SaveDataForNone : BaseSaveData
{
    protected override void OnLoadDataHandle() { }
    protected override void OnSaveDataHandle() { }
}
