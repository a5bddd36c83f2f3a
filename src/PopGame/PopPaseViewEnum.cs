/*
 * Seven fixed indices, 0 to 6, that name the nodes of the pause view in order, from the goal grid
 * to the back button.
 */
namespace PopGame
{
    /// <summary>
    /// 暂停界面 UIPart 的节点序号
    /// </summary>
    public static class PopPaseViewEnum
    {
        public const int mGoalGrid = 0;
        public const int mCurLevel = 1;
        public const int mAgain = 2;
        public const int mExpendSp = 3;
        public const int mExpendLb = 4;
        public const int mContinue = 5;
        public const int mBack = 6;
    }
}
