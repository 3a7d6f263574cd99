/*
 * Static front that forwards a PlayerPrefs-like API to one BaseSaveData instance, here the PC file
 * implementation created when the class loads. Values set here live only in memory. Save marks
 * them dirty and Update, which must be called regularly, writes them later, while SaveNow writes
 * them at once. LoadSaveData fills the cache from storage, and InitSaveData or SetDictionary
 * replace it with given content.
 */
using System;
using UnityEngine;

public static class PlayerPrefsFile
{
    static BaseSaveData saveData = new SaveDataForPC();

    public static void Init(Action savingHandle, Action saveEndHandle)
    {
        if (saveData == null)
        {
            Debug.LogError("SaveData未实现！");
        }
        saveData.Init(savingHandle, saveEndHandle);
    }

    public static void SetString(string key, string value)
    {
        saveData.SetString(key, value);
    }
    public static string GetString(string key, string value = "")
    {
        return saveData.GetString(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        saveData.SetFloat(key, value);
    }

    public static float GetFloat(string key, float value = 0.0f)
    {
        return saveData.GetFloat(key, value);
    }

    public static void SetInt(string key, int value)
    {
        saveData.SetInt(key, value);
    }
    public static int GetInt(string key, int value = 0)
    {
        return saveData.GetInt(key, value);
    }

    public static bool HasKey(string key)
    {
        return saveData.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        saveData.DeleteKey(key);
    }

    public static void DeleteAll()
    {
        saveData.DeleteAll();
    }

    public static void Save()
    {
        // Only marks the data dirty; the write happens in a later Update.
        saveData.SaveData();
    }

    public static void SaveNow()
    {
        saveData.SaveNow();
    }

    public static void Update()
    {
        saveData.Update();
    }

    public static void SetDictionary(byte[] bytes)
    {
        saveData.SetSaveData(bytes);
    }

    public static void SetDictionary(string data)
    {
        saveData.SetSaveData(data);
    }

    public static void InitSaveData(string data)
    {
        // A null string is ignored and the current cache kept, while an empty string replaces the
        // cache with an empty one.
        if (data != null)
        {
            SetDictionary(data);
        }
    }

    public static void LoadSaveData()
    {
        LoadSaveData(null, null);
    }

    public static void LoadSaveData(Action loadFinishHandle, Action<string> loadFailHandle)
    {
        saveData.LoadData(loadFinishHandle, loadFailHandle);
    }

    /// <summary>
    /// Write-only; sets the id stored on the save data instance.
    /// </summary>
    public static string UserId
    {
        set
        {
            saveData.UserId = value;
        }
    }
}
