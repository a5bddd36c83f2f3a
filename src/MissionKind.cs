/// <summary>
/// 新人红包任务（RedPacketMissionTemplate 的Id）
/// </summary>
public enum MissionKind
{
    /// <summary>
    /// Values are RedPacketMissionTemplate Ids; renumber them only together with that template
    /// data.
    /// </summary>
    LoginTime = 1,      // 在线时长
    EnterTable = 2,     // 牌桌时长
    Compelete = 2,      // 牌桌时长计时完成
}
