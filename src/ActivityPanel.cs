/*
 * Base for activity panels owned by a map activity canvas. The canvas is passed in through
 * SetMapActivityCanvas and must be set before CloseButton runs, because closing is left to it.
 * Subclasses fill gearTargetList and then call RewardGifts to grant its rewards. They can also
 * shift a set of transforms on the y axis for tall iPhone screens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActivityPanel : BasePanel
{
    /// <summary>
    /// ios全面屏修正后的对象
    /// </summary>
    public  Transform[] IphonexReViewTransforms;
    public int IphoneAddYNum;
    /// <summary>
    /// 父级面板
    /// </summary>
    protected MapActivityCanvas MapActivityCanvas;

    protected float IncreaseDistanceTime = 0.04f;
    protected int IncreaseDistance = 3;
    protected List<ActivityItemGearData> gearTargetList = new List<ActivityItemGearData>();
    /// <summary>
    /// A reward id of -1 marks an empty slot and is skipped, so each gear grants zero, one or two
    /// rewards.
    /// </summary>
    protected void RewardGifts()
    {
        for (int i = 0; i < gearTargetList.Count; i++)
        {
            if(gearTargetList[i].gearReward1!=-1)
                CUtils.ActivitysRewardGifts(gearTargetList[i].gearReward1, gearTargetList[i].gearReward1Num);
            if(gearTargetList[i].gearReward2 != -1)
                CUtils.ActivitysRewardGifts(gearTargetList[i].gearReward2, gearTargetList[i].gearReward2Num);
        }
    }
    protected void ResetIphonexView()
    {
        for (int i = 0; i < IphonexReViewTransforms.Length; i++)
        {
            // The offset is added rather than assigned, so calling this twice shifts every
            // transform twice.
            IphonexReViewTransforms[i].localPosition += new Vector3(0, IphoneAddYNum, 0);
        }
    }
    public void SetMapActivityCanvas(MapActivityCanvas MapActivityCanvas)
    {
        this.MapActivityCanvas = MapActivityCanvas;
    }
    public void CloseButton()
    {
        this.MapActivityCanvas.ClosePanel();
    }
}
