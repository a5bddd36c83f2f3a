// 新手引导通过 UINotify_Open_BombSelect 发出的引导项（见 UINewPlayGuide）

/// <summary>
/// 打开抽奖界面的引导
/// </summary>
public enum GuideSelect
{
    /// <summary>
    /// Values are explicit and repeat across these enums (4 appears in two), so compare them only
    /// within one enum.
    /// </summary>
    Lottery = 4,        // FishCard_10
}

/// <summary>
/// 房间内通用引导区域
/// </summary>
public enum CommonGuideType
{
    CommonGuideAreaLottery = 4,     // 展开抽奖条，FishCard_10
}

/// <summary>
/// 大厅功能引导项
/// </summary>
public enum EN_NEWPLAYERGUIDE_ITEM
{
    FriendRecruitmentBox = 5,       // 好友招募积分宝箱，FriendRecu_28
}
