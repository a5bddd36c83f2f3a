/// <summary>
/// 复活药水(限时能量)请求类型, 即 NuclearWarMgr.GetLimitEnergyMes 的 _type
/// </summary>
public static class FishingLimitEnergyType
{
    /// <summary>
    /// The constant's value is sent as the request type, so changing it changes which request is
    /// made.
    /// </summary>
    public const int HistoryGift = 0; //不带 method, 查询当前的能量信息 (method 1 为领取)
}
