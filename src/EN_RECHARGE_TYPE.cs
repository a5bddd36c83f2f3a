/// <summary>
/// UIRechargeView.OpenRechagre 打开的页签
/// </summary>
public class EN_RECHARGE_TYPE
{
    /// <summary>
    /// A const int is copied into its callers, so changing it means rebuilding them.
    /// </summary>
    public const int NewPlayAccRecharge = 3;    // 新手累充：金币页
}
