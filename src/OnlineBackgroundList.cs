/*
 * Holds the deserialised online background list, and a lookup scans data in list order.
 */
using System.Collections.Generic;

/// <summary>
/// 在线背景图列表：{ "data": [ { "name": "1_2", "url": "..." } ] }
/// </summary>
public class OnlineBackgroundList
{
    public List<OnlineBackground> data = new List<OnlineBackground>();

    public class OnlineBackground
    {
        public string name;
        public string url;
    }

    /// <summary>
    /// 按背景名取下载地址，没有时返回空串
    /// </summary>
    public string GetUrlByBackgroundName(string backgroundName)
    {
        foreach (OnlineBackground background in data)
        {
            if (background.name == backgroundName)
            {
                // When names repeat, the first entry with the exact name wins.
                return background.url;
            }
        }
        // An unknown name returns an empty string, not null.
        return string.Empty;
    }
}
