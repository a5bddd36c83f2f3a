/// <summary>
/// NetMgr.SetOrGetExchangeInfo 的操作：设置或查询兑换收货信息
/// </summary>
public class EexchangeInfoType
{
    /// <summary>
    /// These are plain int constants, so any int passes where they are expected.
    /// </summary>
    public const int SET_INFO = 1;
    public const int GET_INFO = 2;
}
