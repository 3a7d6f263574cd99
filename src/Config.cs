/*
 * Holds fixed game settings and level-name rules: constant level names and prices, feature
 * switches that return fixed values, and static helpers that classify a level name. IsAncientLevel
 * first reduces a name to its base level with ExchangeLevelPoint and then searches ancientLevels.
 * The ending checks compare against EndingLevels. GetRandomSeed derives a seed from the one stored
 * in UserData.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
public class Config
{
    public const string version = "1.0.0";

    public const string FIRST_LEVEL = "H3";

    //------第一次剧情游戏结束游戏
    public const GameId firstPlayEndId = GameId.C4RocketLaunch;

    //------二周目大结局
    public const GameId twicePlayEndId = GameId.TruthGame;

    //------去除教学的 level名--------
    public const string TeachLevel = "Teach";

    //------结束关卡--------
    public const string EndingLevel1 = "Ending";

    public const string EndingLevel2 = "Ending2";

    public const string EndingTruth = "Truth";

    public const string RocketTopLevel = "C4";

    /// <summary>
    /// Can change at runtime, unlike the price constants around it; it starts at 1.
    /// </summary>
    public static float priceRate = 1;

    public const int HintPrice = 1;

    //-------解锁全部游戏价格--------
    public const int UnlockFullGamePrice = 12;

    // -------- 支持二周目玩法 -------
    public const bool supportTwicePlay = true;


    /// <summary>
    /// Example: "E1b" reduces to "E1", which is in ancientLevels, so this is true; a name that does
    /// not start with an uppercase letter reduces to an empty string and gives false.
    /// </summary>
    public static bool IsAncientLevel(string level)
    {
        string newLevel = ExchangeLevelPoint(level);
        if (string.IsNullOrEmpty(newLevel))
        {
            return false;
        }
        return Array.IndexOf(ancientLevels, newLevel) != -1;
    }

    public static bool IsEndingLevel(string level)
    {
        if (Array.IndexOf(EndingLevels, level) != -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only "Ending" and "Truth" count; "Ending2" is an ending level but not a truth level.
    /// </summary>
    public static bool IsTruthLevel(string level)
    {
        if (level == EndingLevel1)
        {
            return true;
        }
        if (level == EndingTruth)
        {
            return true;
        }
        return false;
    }

    public static bool IsHidePropUI(string level)
    {
        if (IsEndingLevel(level))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ending names pass through unchanged; any other name loses whatever follows its leading
    /// letter, digits, dash, digits prefix. level must be non-null, since Regex.Replace throws on
    /// null input.
    /// </summary>
    public static string ExchangeLevelPoint(string level)
    {
        string newLevel = level;
        if (IsEndingLevel(level))
        {
            newLevel = level;
        }
        else
        {
            Regex pattern = new Regex(@"^[A-Z][0-9]{0,}[-]?[0-9]{0,}"); //匹配子level
            // The match is anchored at the start, so "$`" (the text before the match) is empty and
            // the prefix is deleted, leaving only the suffix: "H0-1_2" gives "_2", which the next
            // step strips from level to give "H0-1". With no suffix the result is empty and level
            // is kept.
            string subLevel = pattern.Replace(level, "$`");
            if (!string.IsNullOrEmpty(subLevel))
            {
                newLevel = level.Replace(subLevel, string.Empty);
            }
        }
        return newLevel;
    }


    /// <summary>
    /// 是否需要解锁游戏
    /// </summary>
    /// <returns></returns>
    public static bool IsGameNeedUnlock()
    {
        return FenvebexHelper.CheckIsAppNeedUnlock();
    }

    /// <summary>
    /// 设置跨关卡的随机数种子
    /// </summary>
    public static int GetRandomSeed
    {
        get
        {
            // Zero means no seed is stored yet, so a random int from 1 to 99 is used (the int
            // Range excludes its upper bound); otherwise the stored seed plus one, e.g. 5 gives 6.
            // Nothing here writes the new seed back.
            int seed = UserData.RandomSeed;
            int newSeed = seed;
            if (seed == 0)
            {
                newSeed = UnityEngine.Random.Range(1, 100);
            }
            else
            {
                newSeed = seed + 1;
            }
            return newSeed;
        }
    }

    public static string[] ancientLevels = {
        "H0-1","E0-1","D0-1",
        "P0-1","F0-1","C0-1",
        "B0-1","B1-1","E1","E2",
        "E3","E4","E5","E6","E7"
    };

    public static string[] EndingLevels = {
            EndingLevel1,EndingLevel2,EndingTruth
        };

    public static bool SupportDraw
    {
        get
        {
            return true;
        }
    }

    public static bool SupportHint
    {
        get
        {
            return true;
        }
    }

    public static bool SupportCapture
    {
        get
        {
            return true;
        }
    }

    public static bool SupportShareDownload
    {
        get
        {
            return false;
        }
    }



    public static bool SupportPaintSave
    {
        get
        {
            return true;
        }
    }

    public static int SupportDrawTabCount
    {
        get
        {
            return 1;
        }
    }

}
