/// <summary>
/// 协议字段名
/// </summary>
public class SimpleKey
{
    /// <summary>
    /// Each value repeats its constant's name with the same case. Code reads the string, not the
    /// identifier, so changing a value changes the key itself.
    /// </summary>
    public const string id = "id";
    public const string data = "data";
    public const string status = "status";
    public const string state = "state";
    public const string info = "info";
    public const string name = "name";
    public const string phone = "phone";
    public const string address = "address";
    public const string content = "content";
    public const string time = "time";
    public const string itemID = "itemID";
    public const string gunId = "gunId";
    public const string skillId = "skillId";
    public const string lv = "lv";
    public const string awardLv = "awardLv";
    public const string skillAwardLv = "skillAwardLv";
}
