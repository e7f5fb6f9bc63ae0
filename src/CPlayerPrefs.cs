/*
 * A thin static front for Unity's PlayerPrefs that the data classes use for their saves. Ints and
 * strings pass through unchanged, bools are stored as ints with only 1 reading back as true, and
 * longs, which PlayerPrefs cannot hold, are written as decimal strings. Writes stay in
 * PlayerPrefs' cache until Save runs or Unity flushes them.
 */
using UnityEngine;

/// <summary>
/// 存档读写
/// <para>Values are kept in PlayerPrefs as they are: bools as 0/1 ints, longs as strings.</para>
/// </summary>
public static class CPlayerPrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static long GetLong(string key, long defaultValue = 0)
    {
        long value;
        // A missing key, or any text that is not a whole number within long range, gives
        // defaultValue.
        return long.TryParse(PlayerPrefs.GetString(key, ""), out value) ? value : defaultValue;
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}

namespace ZKWCryptoPlayerPrefs
{
}
