/// <summary>
/// 广播弹窗类型（BroadRecoTemplate 的Id）
/// </summary>
public enum ROOM_RECOMMEND
{
    /// <summary>
    /// Values are table ids, so renumbering breaks the template lookup.
    /// </summary>
    VIP_KEFU = 124,     // VIP客服
}
