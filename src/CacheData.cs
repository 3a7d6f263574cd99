/*
 * Static lists and one counter that keep each mini-game's puzzle state in memory between visits.
 * Games read a list in OnRevertCacheData and refill it in OnSaveCacheData, and Clean wipes
 * everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class CacheData
{
    /// <summary>
    /// Unlike the other lists, this one has an explicit null initializer. Each list is null until
    /// its game first saves.
    /// </summary>
    public static List<int> c4ACacheData = null;

    public static List<int> d1ACacheData;
    public static List<int> d7ACacheData;
    public static List<bool> e3ACacheData;
    public static List<int> f0_1ACacheData;
    public static List<bool> f2BCacheData;
    public static List<int> f4ACacheData;
    public static List<bool> h4ACacheData;
    public static List<int> e7CacheData;
    public static List<int> e1ACacheData;
    public static List<bool> c1ACacheData;
    public static int d7EnterCount;
    public static List<int> truthCacheData;

    /// <summary>
    /// Nulls every list and zeroes the enter counter, so each game that reads them falls back to
    /// its own initial values on its next restore.
    /// </summary>
    public static void Clean()
    {
        c4ACacheData = null;
        d1ACacheData = null;
        d7ACacheData = null;
        e3ACacheData = null;
        f0_1ACacheData = null;
        f2BCacheData = null;
        f4ACacheData = null;
        h4ACacheData = null;
        e7CacheData = null;
        e1ACacheData = null;
        c1ACacheData = null;
        d7EnterCount = 0;
        truthCacheData = null;
    }
}
