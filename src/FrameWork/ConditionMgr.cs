namespace FrameWork
{
    /// <summary>
    /// 充值类礼包的显示条件
    /// </summary>
    public static class ConditionMgr
    {
        /// <summary>
        /// 玩家VIP等级在 [minVip, maxVip] 内才提供该礼包
        /// </summary>
        public static bool CanRecharge(int minVip, int maxVip)
        {
            Player self = Singleton<GameMgr>.Instance().Self;
            // A missing player always hides the pack. Both bounds are inclusive, so minVip 3 with
            // maxVip 3 matches only VIP 3.
            return self != null && self.VIP >= minVip && self.VIP <= maxVip;
        }
    }
}
