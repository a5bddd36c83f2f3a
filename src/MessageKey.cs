/// <summary>
/// 协议字段名
/// </summary>
public static class MessageKey
{
    /// <summary>
    /// Each value equals its constant's name, so a protocol key can be referenced through this
    /// class rather than as a repeated literal.
    /// </summary>
    public const string result = "result";
    public const string data = "data";
    public const string chairID = "chairID";
    public const string itemID = "itemID";
    public const string mission = "mission";
    public const string roll = "roll";
    public const string mobileNumber = "mobileNumber";
    public const string weChat = "weChat";
}
