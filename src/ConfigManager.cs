/*
 * Loads CSV tables from Resources into static dictionaries of value-type records and serves
 * lookups from them. Init reads the level, language, achievement, hint and product tables once,
 * then loads the dialog table for the user's current language. ChangeLanguage can later swap that
 * dialog table and raise On_LanguageChanged. The platform table arrives as raw text through the
 * public InitFenvebexCfg. Each record getter goes through GetConfig, which returns a default
 * record with inited false when the table or key is missing, and further helpers load textures
 * from Resources by path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ConfigManager
{
    /// <summary>
    /// Raised after every ChangeLanguage call, even when the dialog file failed to load.
    /// </summary>
    public static LanguageChanged On_LanguageChanged;

    public delegate void InitCfgHandle(CSV csv);

    public delegate void LanguageChanged();

    private static Dictionary<string, LevelVO> levelList;

    private static Dictionary<string, AchievementVO> achievementList;

    private static Dictionary<string, DialogVO> dialogList;

    private static Dictionary<string, LanguageVO> languageList;

    private static Dictionary<string, HintVO> hintList;

    private static Dictionary<string, ProductVO> productList;

    private static Dictionary<string, FenvebexCfgVo> fenvebexCfgList;

    private static bool inited;

    private static bool isLanguageCfgInit;

    /// <summary>
    /// The language table must load before ChangeLanguage, which looks up the dialog file name in
    /// it. inited is set only after all steps, so if a step throws, the next call runs them again,
    /// except the language table, which keeps its own flag.
    /// </summary>
    public static void Init()
    {
        if (inited)
        {
            return;
        }
        ReadCSV("Config/level", InitLevelCfg);

        //---读取所有语言信息---
        LoadLanguageCfg();

        ReadCSV("Config/achievement", InitAchieveCfg);
        ReadCSV("Config/hint", InitHintCfg);
        ReadCSV("Config/product", InitProductCfg);
        ChangeLanguage(UserData.CurrentLanguage);
        inited = true;
    }

    public static void LoadLanguageCfg()
    {
        if (isLanguageCfgInit)
        {
            return;
        }
        // The flag is set before reading, so a missing or failing language file is not retried.
        isLanguageCfgInit = true;
        ReadCSV("Config/language", InitLanguageCfg);
    }

    public static void ChangeLanguage(LanguageId id)
    {
        // The key is the enum's number as text. An unknown id yields a default record whose file
        // is null.
        LanguageVO vo = GetLanguageConfig(id);
        ReadCSV("Config/" + vo.file, InitDialogCfg);
        if (On_LanguageChanged != null)
        {
            On_LanguageChanged();
        }
    }

    /// <summary>
    /// Parse errors are logged and swallowed. If building the CSV fails, the previous table stays;
    /// if a row fails, the new table keeps only the rows read before it.
    /// </summary>
    public static void InitFenvebexCfg(string text)
    {
        //--读出配置--
        UnityEngine.Debug.Log("读取到平台配置表：" + text);
        try
        {
            CSV csv = new CSV(text);
            // Resolves to the private CSV overload below, not back to this method.
            InitFenvebexCfg(csv);
        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("平台配置表解析错误：" + text);
        }
    }

    private static void ReadCSV(string name, InitCfgHandle handle)
    {
        TextAsset textAsset = Resources.Load(name, typeof(TextAsset)) as TextAsset;
        // On a missing asset the handler is not called, so the matching dictionary keeps its
        // previous contents or stays null.
        if (textAsset == null)
        {
            Debug.LogError("csv文件不存在：" + name);
            return;
        }
        CSV csv = new CSV(textAsset.text);
        handle(csv);
    }

    private static void InitLevelCfg(CSV csv)
    {
        levelList = new Dictionary<string, LevelVO>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            LevelVO vo = new LevelVO();
            vo.inited = true;
            vo.id = dic["id"];

            string enable = dic["enable"];
            // Only the exact text "0" disables a level; an empty string or any other value enables
            // it.
            vo.enable = enable.Equals("0") ? false : true;
            // Rows with an empty id are dropped; a repeated id overwrites the earlier row.
            if (!string.IsNullOrEmpty(vo.id))
            {
                levelList[vo.id] = vo;
            }
        }
    }

    private static void InitDialogCfg(CSV csv)
    {
        // The same dictionary is cleared and reused on each language change rather than replaced.
        if (dialogList == null)
        {
            dialogList = new Dictionary<string, DialogVO>();
        }
        else
        {
            dialogList.Clear();
        }

        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            DialogVO vo = ExchangeDialogVO(dic);
            string txt = vo.dialog;
            // Turns the [n] marker into a newline and full-width punctuation into ASCII plus a
            // space, so "好，走" becomes "好, 走".
            txt = txt.Replace("[n]", "\n");
            txt = txt.Replace("，", ", ");
            txt = txt.Replace("。", ". ");
            txt = txt.Replace("：", ": ");
            txt = txt.Replace("？", "? ");
            txt = txt.Replace("！", "! ");
            vo.dialog = txt;
            if (!string.IsNullOrEmpty(vo.id))
            {
                dialogList[vo.id] = vo;
            }
        }
    }

    private static void InitLanguageCfg(CSV csv)
    {
        languageList = new Dictionary<string, LanguageVO>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            LanguageVO vo = ExchangeLanguageVO(dic);
            if (!string.IsNullOrEmpty(vo.id))
            {
                languageList[vo.id] = vo;
            }
        }
    }

    private static void InitAchieveCfg(CSV csv)
    {
        achievementList = new Dictionary<string, AchievementVO>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            string id = dic["id"];
            AchievementVO vo = new AchievementVO();
            vo.inited = true;
            // Every row must carry parseable enum names or numbers in id, title, desc and type,
            // and a numeric order; otherwise Enum.Parse or int.Parse throws and loading stops.
            vo.id = (AchievementId)(Enum.Parse(typeof(AchievementId), id));
            vo.title = (DialogId)(Enum.Parse(typeof(DialogId), dic["title"]));
            vo.desc = (DialogId)(Enum.Parse(typeof(DialogId), dic["desc"]));
            vo.type = (AchievementType)(Enum.Parse(typeof(AchievementType), dic["type"]));
            vo.order = int.Parse(dic["order"]);
            vo.icon = dic["icon"];
            if (!string.IsNullOrEmpty(id))
            {
                // Stored under the id text as written. GetAchievementConfig looks up by the enum's
                // number, so that lookup finds only rows whose file id is numeric.
                achievementList[id] = vo;
            }
        }
    }

    private static void InitHintCfg(CSV csv)
    {
        hintList = new Dictionary<string, HintVO>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            string id = dic["id"];
            HintVO vo = new HintVO();
            vo.inited = true;
            vo.id = id;
            vo.dialogId = (DialogId)(Enum.Parse(typeof(DialogId), dic["dialogId"]));
            vo.resourceId = dic["resourceId"];
            // type is read as a number and cast, so any integer is accepted, even one with no
            // named HintType value.
            vo.type = (HintType)(int.Parse(dic["type"]));
            if (!string.IsNullOrEmpty(id))
            {
                hintList[id] = vo;
            }
        }
    }

    private static void InitProductCfg(CSV csv)
    {
        productList = new Dictionary<string, ProductVO>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            string id = dic["id"];
            ProductVO vo = new ProductVO();
            vo.inited = true;
            vo.id = id;
            vo.count = int.Parse(dic["count"]);
            vo.price = int.Parse(dic["price"]);
            // tag is read as a number and cast to TagType without a range check.
            vo.tagType = (TagType)(int.Parse(dic["tag"]));
            // These four store ids are what GetProductIdByFenvebexPid matches against.
            vo.iosId = dic["iosId"];
            vo.googleId = dic["googleId"];
            vo.androidId = dic["androidId"];
            vo.googleInappId = dic["googleInappId"];
            vo.itemName = (DialogId)(Enum.Parse(typeof(DialogId), dic["itemName"]));
            vo.itemDesc = (DialogId)(Enum.Parse(typeof(DialogId), dic["itemDesc"]));
            if (!string.IsNullOrEmpty(id))
            {
                productList[id] = vo;
            }
        }
    }

    private static void InitFenvebexCfg(CSV csv)
    {
        fenvebexCfgList = new Dictionary<string, FenvebexCfgVo>();
        int len = csv.Count;
        for (int i = 0; i < len; i++)
        {
            Dictionary<string, string> dic = csv.GetDataByLine(i);
            FenvebexCfgVo vo = new FenvebexCfgVo();
            vo.inited = true;
            vo.id = dic["id"];
            vo.value = dic["value"];

            if (!string.IsNullOrEmpty(vo.id))
            {
                fenvebexCfgList[vo.id] = vo;
            }
        }
    }

    public static DialogVO ExchangeDialogVO(Dictionary<string, string> dic)
    {
        DialogVO vo = new DialogVO();
        vo.inited = true;
        vo.id = dic["id"];
        vo.dialog = dic["dialog"];
        return vo;
    }

    public static LanguageVO ExchangeLanguageVO(Dictionary<string, string> dic)
    {
        LanguageVO vo = new LanguageVO();
        vo.inited = true;
        vo.id = dic["id"];
        vo.file = dic["file"];
        // Enum.Parse accepts a number as text, so a numeric id here also matches the numeric key
        // that GetLanguageConfig builds.
        vo.languageId = (LanguageId)(Enum.Parse(typeof(LanguageId), vo.id));
        vo.name = dic["name"];
        return vo;
    }

    public static LevelVO GetLevelConfig(string id)
    {
        LevelVO configVo = GetConfig(id, levelList);
        // A configured but disabled level returns a default record without a warning; an
        // unconfigured one returns a default record with a warning, so callers see inited false in
        // both cases.
        if (configVo.inited && !configVo.enable)
        {
            return default(LevelVO);
        }
        if (!configVo.inited)
        {
            Debug.LogWarning("【关卡未配置】请在level.txt中配置:" + id);
        }
        return configVo;
    }

    public static bool HasHintConfig(string id)
    {
        // Throws if called before the hint table is loaded, since hintList is null until then.
        return hintList.ContainsKey(id);
    }

    public static HintVO GetHintConfig(string id)
    {
        HintVO configVo = GetConfig(id, hintList);
        if (!configVo.inited)
        {
            Debug.LogWarning("【提示未配置】请在hint.txt中配置:" + id);
        }
        return configVo;
    }

    public static ProductVO GetProductConfig(string id)
    {
        ProductVO configVo = GetConfig(id, productList);
        if (!configVo.inited)
        {
            Debug.LogWarning("【提示未配置】请在hint.txt中配置:" + id);
        }
        return configVo;
    }

    /// <summary>
    /// Linear scan: for each product in dictionary order it compares androidId, googleId, iosId,
    /// then googleInappId, and the first hit returns that product's id. Empty input or no match
    /// gives an empty string; productList must already be loaded.
    /// </summary>
    public static string GetProductIdByFenvebexPid(string fenvebexPid)
    {
        if (string.IsNullOrEmpty(fenvebexPid))
        {
            return string.Empty;
        }
        foreach (KeyValuePair<string, ProductVO> kv in productList)
        {
            ProductVO item = kv.Value;
            if (item.inited)
            {
                if (item.androidId == fenvebexPid)
                {
                    return item.id;
                }
                else if (item.googleId == fenvebexPid)
                {
                    return item.id;
                }
                else if (item.iosId == fenvebexPid)
                {
                    return item.id;
                }
                else if (item.googleInappId == fenvebexPid)
                {
                    return item.id;
                }
            }
        }
        return string.Empty;
    }

    public static DialogId GetPropName(PropId pid)
    {
        int firstPropId = (int)PropId.Match;
        int id = (int)pid;
        int firstPropNameId = (int)DialogId.Match_Name;
        // Relies on PropId and DialogId keeping the same order from Match and Match_Name: a prop
        // three past Match maps to the dialog three past Match_Name.
        int propDialog = (id - firstPropId) + firstPropNameId;
        return (DialogId)propDialog;
    }

    public static bool HasFenvebexCfg(string id)
    {
        // The table is null until platform text has been parsed, so this returns false before
        // then.
        if (fenvebexCfgList == null)
        {
            return false;
        }
        return fenvebexCfgList.ContainsKey(id);
    }

    public static FenvebexCfgVo GetFenvebexCfg(string id)
    {
        FenvebexCfgVo configVo = GetConfig(id, fenvebexCfgList);
        return configVo;
    }

    public static Dictionary<string, LevelVO> LevelList
    {
        get
        {
            // Returns the stored dictionary itself, not a copy; it is null before Init.
            return levelList;
        }
    }

    public static DialogId ExchangeDialogId(string id)
    {
        // Accepts an enum name or a number as text; throws on an unknown value.
        return (DialogId)Enum.Parse(typeof(DialogId), id);
    }

    private static DialogVO GetDialogConfig(DialogId did)
    {
        // Dialog rows are keyed by the enum's number, so a DialogId whose value is 12 is looked up
        // as "12".
        string key = ((int)did).ToString();
        return GetConfig(key, dialogList);
    }


    public static string GetDialogText(string id)
    {
        DialogId did = ExchangeDialogId(id);
        return GetDialogText(did);
    }

    public static string GetDialogText(DialogId did)
    {
        string text = GetDialogConfig(did).dialog;
        //增加 处理string 为null 的情况
        if (text == null)
        {
            text = string.Empty;
        }
        return text;
    }

    public static Dictionary<string, LanguageVO> LanguageList
    {
        get
        {
            return languageList;
        }
    }


    public static LanguageVO GetLanguageConfig(LanguageId id)
    {
        string key = ((int)id).ToString();
        return GetConfig(key, languageList);
    }

    public static Dictionary<string, AchievementVO> AchievementList
    {
        get
        {
            return achievementList;
        }
    }

    public static AchievementVO GetAchievementConfig(AchievementId id)
    {
        string key = ((int)id).ToString();
        return GetConfig(key, achievementList);
    }

    /// <summary>
    /// T is a value type, so callers get a copy and changing it leaves the stored row as it was. A
    /// null table or a missing key gives new T(), whose inited is false.
    /// </summary>
    private static T GetConfig<T>(string id, Dictionary<string, T> list)
        where T : struct
    {
        if (list == null)
        {
            return new T();
        }
        return list.ContainsKey(id) ? list[id] : new T();
    }

    public static T GetGameHintTexture<T>(string id)
        where T : UnityEngine.Object
    {
        return GetIcon<T>("Hint/Game/" + id);
    }

    public static T GetPropHintTexture<T>(string id)
      where T : UnityEngine.Object
    {
        return GetIcon<T>("Hint/Prop/" + id);
    }

    public static T GetPropIcon<T>(PropId propId)
            where T : UnityEngine.Object
    {
        // The prop's enum number is used as the file name under Props.
        return GetPropIcon<T>(((int)propId).ToString());
    }

    public static T GetPropIcon<T>(string name)
            where T : UnityEngine.Object
    {
        return GetIcon<T>("Props/" + name);
    }

    public static T GetIcon<T>(string path)
           where T : UnityEngine.Object
    {
        // Resources.Load returns null when nothing is at path, and the as cast gives null when the
        // asset is not a T.
        return Resources.Load(path, typeof(T)) as T;
    }
}
