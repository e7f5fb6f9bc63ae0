using System.Collections.Generic;

/// <summary>
/// The rank server's reply to getList: {"data":{"gloInfoList":[...],"lastWeekgloInfoList":[...],"myRanking":n}}.
/// </summary>
public class ScoreRankData
{
    public RankListData data;

    /// <summary>
    /// This week's players best first, last week's best players, and the asking device's place this
    /// week (1 is first, 0 is not ranked).
    /// </summary>
    public class RankListData
    {
        public List<GloInfoCardModel> gloInfoList = new List<GloInfoCardModel>();
        public List<GloInfoCardModel> lastWeekgloInfoList = new List<GloInfoCardModel>();
        public int myRanking;
    }
}
