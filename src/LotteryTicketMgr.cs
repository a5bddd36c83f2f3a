/*
 * Singleton holding the lottery screen's data shapes: StepInfo is one prize cell, Mission is one
 * progress task, and LotteryTicketInfo holds the free roll count or the per-roll cost that
 * UILotteryTicket reads.
 */
using UnityEngine;

/// <summary>
/// 抽奖券
/// </summary>
public class LotteryTicketMgr : Singleton<LotteryTicketMgr>
{
    #region 类
    /// <summary>
    /// 奖品格子信息
    /// </summary>
    public class StepInfo
    {
        public Item item;
        /// <summary>
        /// Chooses the rare frame sprite in UILotteryTickeAward.Set.
        /// </summary>
        public bool isRare;
    }
    /// <summary>
    /// 奖水晶任务
    /// </summary>
    public class Mission
    {
        public string des; 
        public int progress;
        public int target;
        public bool isFinish;
    }
    /// <summary>
    /// 抽奖信息
    /// </summary>
    public class LotteryTicketInfo
    {
        public Item rollItemCost;
        public int rollCount;
    }
    #endregion

    public void ShowUI(bool isShow = true)
    {
    }
}
