using UnityEngine;

/// <summary>
/// 数组存档
/// <para>An int array is kept as one comma-separated string.</para>
/// </summary>
public static class CryptoPlayerPrefsX
{
    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}

namespace ZKWCrypto
{
}
