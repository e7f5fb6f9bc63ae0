using System;

/// <summary>
/// 关卡详细
/// </summary>
[Serializable]
public class GameInfo
{
    public string levelName;        //某个世界中的第几个关卡
    /// <summary>
    /// A string, not an int, in the serialized data.
    /// </summary>
    public string levelCount;       //关卡数
    public string worldName;        //世界地图第几个
    public string mapColor;         //地图类型
    public string MapNum;

}
