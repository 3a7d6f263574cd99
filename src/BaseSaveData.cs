/*
 * Keeps save data as an in-memory string dictionary keyed by type-prefixed names, converts it to
 * and from a delimited text or a length-prefixed byte form, and schedules real writes. Setters
 * only change the cache; SaveData marks it dirty, and Update then calls SaveDataNow once no save
 * is running, the subclass is not busy and the delay has passed. Subclasses implement
 * OnLoadDataHandle, which hands loaded content to SetSaveData or reports LoadDataFail, and
 * OnSaveDataHandle, which reads ByteData or StringData and reports through Saving, SaveEnd and
 * SaveFail. Init supplies the saving and save-end callbacks, which may be null.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public abstract class BaseSaveData
{
    /// <summary>
    /// Only the starting capacity of the stream in DictionaryToByte; the stream grows past it for
    /// larger data.
    /// </summary>
    protected int kSaveDataMaxSize = 20480;
    /// <summary>
    /// 多久会真实存储
    /// </summary>
    protected float saveDelay = 5;

    /// <summary>
    /// 用户ID
    /// </summary>
    string userId = string.Empty;

    /// <summary>
    /// 缓存的数据
    /// </summary>
    Dictionary<string, string> cacheData = new Dictionary<string, string>();

    /// <summary>
    /// 数据是否有更新
    /// </summary>
    bool isDirty;
    /// <summary>
    /// 下次执行真实存储时间
    /// </summary>
    float nextSaveTime;
    /// <summary>
    /// 是否正在存储
    /// </summary>
    bool isSaving;
    /// <summary>
    /// 读取成功回调
    /// </summary>
    Action loadFinishHandle;
    /// <summary>
    /// 读取失败回调
    /// </summary>
    Action<string> loadFailHandle;
    /// <summary>
    /// 正在保存回调
    /// </summary>
    Action savingHandle;
    /// <summary>
    /// 保存结束回调
    /// </summary>
    Action saveEndHandle;

    /// <summary>
    /// Each type writes under its own prefix, so SetString("a") and SetInt("a") are separate
    /// entries, "string_a" and "int_a".
    /// </summary>
    public void SetString(string key, string value)
    {
        string thisKey = GetStringKey(key);
        CacheValue(thisKey, value);
    }

    public void SetFloat(string key, float value)
    {
        string thisKey = GetFloatKey(key);
        // ToString uses the current culture, and GetFloat parses it back with the same culture's
        // TryParse.
        CacheValue(thisKey, value.ToString());
    }

    public void SetInt(string key, int value)
    {
        string thisKey = GetIntKey(key);
        CacheValue(thisKey, value.ToString());
    }

    public string GetString(string key, string value = "")
    {
        string thisKey = GetStringKey(key);
        // The default is returned only when the key is absent; a stored empty string is returned
        // as is.
        if (HasData(thisKey))
        {
            return GetData(thisKey);
        }
        return value;
    }

    public float GetFloat(string key, float value = 0)
    {
        string thisKey = GetFloatKey(key);
        if (HasData(thisKey))
        {
            float result = 0;
            // If the stored text does not parse, TryParse leaves 0, so a present but unparsable
            // entry yields 0 rather than the caller's default.
            float.TryParse(GetData(thisKey), out result);
            return result;
        }
        return value;
    }

    public int GetInt(string key, int value = 0)
    {
        string thisKey = GetIntKey(key);
        if (HasData(thisKey))
        {
            int result = 0;
            // As with floats, an unparsable stored value gives 0, not the default.
            int.TryParse(GetData(thisKey), out result);
            return result;
        }
        return value;
    }

    /// <summary>
    /// 是否存在
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool HasKey(string key)
    {
        string keyString = GetStringKey(key);
        string keyFloat = GetFloatKey(key);
        string keyInt = GetIntKey(key);
        // True if the key exists under any of the three type prefixes.
        return HasData(keyString) || HasData(keyFloat) || HasData(keyInt);
    }

    /// <summary>
    /// 删除key
    /// </summary>
    /// <param name="key"></param>
    public void DeleteKey(string key)
    {
        string keyString = GetStringKey(key);
        string keyFloat = GetFloatKey(key);
        string keyInt = GetIntKey(key);
        // All three typed variants are removed; the ones that are missing are skipped.
        RemoveData(keyString);
        RemoveData(keyFloat);
        RemoveData(keyInt);
    }

    /// <summary>
    /// 删除所有数据
    /// </summary>
    public void DeleteAll()
    {
        // Only the cache is cleared and nothing is marked dirty, so no write happens until a save
        // is requested.
        cacheData.Clear();
    }

    /// <summary>
    /// 保存指定key的数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    void CacheValue(string key, string value)
    {
        //如果存在，刷新数据
        if (!cacheData.ContainsKey(key))
        {
            cacheData.Add(key, value);
        }
        else
        {
            cacheData[key] = value;
        }
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    string GetData(string key)
    {
        if (HasData(key))
        {
            return cacheData[key];
        }
        // The getters check HasData first, so they never read this empty fallback.
        return string.Empty;
    }
    /// <summary>
    /// 是否有数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    bool HasData(string key)
    {
        return cacheData.ContainsKey(key);
    }
    /// <summary>
    /// 移除数据
    /// </summary>
    /// <param name="key"></param>
    void RemoveData(string key)
    {
        if (cacheData.ContainsKey(key))
        {
            cacheData.Remove(key);
        }
    }
    string GetStringKey(string key)
    {
        return "string_" + key;
    }
    string GetFloatKey(string key)
    {
        return "float_" + key;
    }
    string GetIntKey(string key)
    {
        return "int_" + key;
    }

    public void SetSaveData(byte[] bytes)
    {
        // Replaces the whole cache rather than merging. On unreadable bytes the cache becomes
        // empty and load success is still reported.
        cacheData = ByteToDictionary(bytes);

        LoadDataSuccess();
    }

    public void SetSaveData(string data)
    {
        cacheData = StringToDictionary(data);

        LoadDataSuccess();
    }

    /// <summary>
    /// 获取byte存储数据
    /// </summary>
    public byte[] ByteData
    {
        get
        {
            // The cache is serialized again on every access.
            return DictionaryToByte(cacheData);
        }
    }

    /// <summary>
    /// 获取字符串存储数据
    /// </summary>
    public string StringData
    {
        get
        {
            return DictionaryToString(cacheData);
        }
    }
    #region --缓存和byte类型转换--
    /// <summary>
    /// 字典转换成字符串
    /// </summary>
    /// <param name="dic"></param>
    /// <returns></returns>
    string DictionaryToString(Dictionary<string, string> dic)
    {
        // Each entry becomes key#_#value#;#, e.g. {"int_a":"3"} gives "int_a#_#3#;#". Keys and
        // values must not contain either separator to read back unchanged.
        string result = string.Empty;
        if (dic.Count > 0)
        {
            foreach (var item in dic)
            {
                result += item.Key + "#_#" + item.Value + "#;#";
            }
        }
        return result;
    }

    /// <summary>
    /// 字符转换成字典
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    Dictionary<string, string> StringToDictionary(string data)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        string[] entrySeparator = new string[] { "#;#" };
        string[] pairSeparator = new string[] { "#_#" };
        // RemoveEmptyEntries drops the empty piece after the final "#;#", and an empty string
        // yields an empty dictionary.
        string[] stringArray = data.Split(entrySeparator, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < stringArray.Length; i++)
        {
            string[] tempData = stringArray[i].Split(pairSeparator, StringSplitOptions.None);
            // An entry without "#_#" is skipped, and a value that splits into more pieces keeps
            // only the first two.
            if (tempData.Length >= 2)
            {
                // Dictionary.Add throws on a duplicate key; text produced by DictionaryToString
                // has unique keys.
                result.Add(tempData[0], tempData[1]);
            }
        }
        return result;
    }
    /// <summary>
    /// 字典转换成byte数组
    /// </summary>
    /// <param name="dic"></param>
    /// <returns></returns>
    byte[] DictionaryToByte(Dictionary<string, string> dic)
    {
        string text = DictionaryToString(dic);
        using (MemoryStream ms = new MemoryStream(kSaveDataMaxSize))
        {
            BinaryWriter bw = new BinaryWriter(ms);
            // BinaryWriter.Write(string) writes a length prefix followed by UTF-8 bytes, which is
            // the form BinaryReader.ReadString expects.
            bw.Write(text);
            bw.Close();
            ms.Close();
            // GetBuffer returns the whole internal buffer, so the array is at least
            // kSaveDataMaxSize bytes long, with zero bytes after the string; ByteToDictionary
            // reads only the prefixed string and ignores them.
            return ms.GetBuffer();
        }
    }
    /// <summary>
    /// byte数组转变为字典
    /// </summary>
    /// <param name="DicByte"></param>
    /// <returns></returns>
    Dictionary<string, string> ByteToDictionary(byte[] DicByte)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        MemoryStream ms = new MemoryStream(DicByte);
        BinaryReader br = new BinaryReader(ms);
        try
        {
            // Reads one length-prefixed string. A truncated or garbled array throws, is logged as
            // broken, and leaves the empty dictionary.
            string text = br.ReadString();
            dic = StringToDictionary(text);
        }
        catch (Exception e)
        {
            Debug.Log("存档已损坏：" + e.Message);
            DataBroken(e.Message);
        }
        return dic;
    }
    #endregion
    #region 初始化操作和事件回调
    public void Init(Action savingHandle, Action saveEndHandle)
    {
        this.savingHandle = savingHandle;
        this.saveEndHandle = saveEndHandle;

        OnInitHandle();
    }

    public void Update()
    {
        // Saves only when the cache is dirty, no save is running, the subclass is not busy and the
        // delay has passed. E.g. a save at time 10 with saveDelay 5 holds the next automatic save
        // until 15.
        if (!isSaving && isDirty && !IsBusy && Time.time >= nextSaveTime)
        {
            SaveDataNow();
        }

        OnUpdateHandle();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        isDirty = true;
    }
    /// <summary>
    /// 立即保存
    /// </summary>
    public void SaveNow()
    {
        // Skips the dirty, busy and delay checks, and still pushes the next automatic save back by
        // saveDelay.
        SaveDataNow();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        LoadData(null, null);
    }

    public void LoadData(Action loadFinishHandle, Action<string> loadFailHandle)
    {
        this.loadFinishHandle = loadFinishHandle;
        this.loadFailHandle = loadFailHandle;

        // The subclass must end in SetSaveData, which reports success, or in LoadDataFail, or the
        // stored callbacks never run.
        OnLoadDataHandle();
    }

    protected abstract void OnLoadDataHandle();

    protected abstract void OnSaveDataHandle();

    protected virtual void OnInitHandle() { }

    protected virtual void OnUpdateHandle() { }

    protected virtual bool IsBusy { get { return false; } }

    public bool IsSaving
    {
        get
        {
            return isSaving;
        }
    }

    /// <summary>
    /// Each load callback fires at most once, because it is cleared after being called.
    /// </summary>
    void LoadDataSuccess()
    {
        Debug.Log("LoadDataSuccess！");
        if (loadFinishHandle != null)
        {
            loadFinishHandle();
        }
        loadFinishHandle = null;
    }

    protected void LoadDataFail(string reason)
    {
        Debug.Log("LoadDataFail:" + reason);
        if (loadFailHandle != null)
        {
            loadFailHandle(reason);
        }
        loadFailHandle = null;
    }

    protected void SaveDataNow()
    {
        // Dirty is cleared before the subclass writes, so a SaveFail during the write can set it
        // again and a later Update retries.
        isDirty = false;

        nextSaveTime = Time.time + saveDelay;

        OnSaveDataHandle();
    }

    protected void Saving()
    {
        // While set, Update starts no other save; SaveEnd clears it.
        isSaving = true;
        if (savingHandle != null)
        {
            savingHandle();
        }
    }

    protected void SaveEnd()
    {
        isSaving = false;
        if (saveEndHandle != null)
        {
            saveEndHandle();
        }
    }

    protected void SaveSuccess()
    {
    }

    protected void SaveFail(string reason)
    {
        Debug.Log("SaveFail:" + reason);
        // Marking the data dirty again makes Update retry after the delay that SaveDataNow set.
        isDirty = true;
    }

    protected void DataBroken(string message)
    {
        // Only logs; the caller decides what to load.
        Debug.Log("DataBroken:" + message);
    }
    #endregion

    public string UserId
    {
        set
        {
            userId = value;
        }
        get
        {
            return userId;
        }
    }
}
