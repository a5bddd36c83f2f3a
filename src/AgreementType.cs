/// <summary>
/// UIAgreementMsgPop 显示的协议：1 用户协议，2 隐私政策
/// </summary>
public enum AgreementType
{
    /// <summary>
    /// Only value 2 is declared, but other numbers can still be cast to this enum.
    /// </summary>
    Appraise = 2,
}
