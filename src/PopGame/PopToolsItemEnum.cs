/*
 * Fixed indices 0 to 6 name the nodes of a tool item. StutasType gives the single game state in
 * which tools are usable, as an alias of EN_POP_GAME_STUTAS.WAITING.
 */
namespace PopGame
{
    /// <summary>
    /// 道具项 UIPart 的节点序号
    /// </summary>
    public static class PopToolsItemEnum
    {
        public const int mIcon = 0;
        public const int mSpend = 1;
        public const int mNum = 2;
        public const int UAC = 3;
        public const int mPartic = 4;
        public const int mBg = 5;
        public const int mTips = 6;
    }

    /// <summary>
    /// 可以使用道具的玩法状态
    /// </summary>
    public static class StutasType
    {
        /// <summary>
        /// 等待玩家操作时（没有连线、消除、下落）才能用道具
        /// </summary>
        public const EN_POP_GAME_STUTAS PLAYING = EN_POP_GAME_STUTAS.WAITING;
    }
}
