using System;

/// <summary>
/// 关卡数据
/// </summary>
[Serializable]
public class GameLevel
{
    public int index;           //索引
    public string word;         //原始单词
    /// <summary>
    /// This is a string; its format is parsed elsewhere.
    /// </summary>
    public string answers;      //提示数量
    public string validWords;   //游戏关卡存在的单词
    public string answerLayout; //提示排列
    public string itemLayout;   //单词字母排列
    public int cellType;        //布局类型
    public int moves;           //拉取次数
    public int StarTag;

}
