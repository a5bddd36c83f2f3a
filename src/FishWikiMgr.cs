/// <summary>
/// 鱼类图鉴：图鉴里的房间入口跳转到哪里
/// </summary>
public class FishWikiMgr
{
    /// <summary>
    /// 入口类型
    /// </summary>
    public class FishWatcherType
    {
        /// <summary>
        /// New entry types need values other than 0 and 1, because roomDesType treats any other
        /// value as a special room.
        /// </summary>
        public const int NORMALMODEL = 0;   // 普通场，直接坐下
        public const int PERSONPROPS = 1;   // 选桌
    }

    /// <summary>
    /// 图鉴入口对应的房间
    /// </summary>
    public class RoomDesType
    {
        public int roomDesType;     // FishWatcherType，其它值为特殊房间
        public int roomId;
    }
}
