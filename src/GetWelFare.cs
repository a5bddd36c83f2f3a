/*
 * Parses the reply to the next-day welfare query into a result code, a claim status, a visibility
 * flag and the reward object. Any exception while reading is passed to the NetMessage error
 * handler, and fields not yet read keep their initial values.
 */
using SimpleJson;

/// <summary>
/// 次日福利状态
/// </summary>
public enum WelFareAwardStatus
{
    NOTCAN = 0,     // 明天才能领
    CANGET = 1,     // 可以领取
    HASGET = 2,     // 已领取
}

/// <summary>
/// 次日福利信息（getTomorrowGiftInfo 的回包）
/// </summary>
public class GetWelFare : NetMessage
{
    public int result = -1;

    public WelFareAwardStatus AwardStatus;

    /// <summary>
    /// 是否显示次日福利
    /// </summary>
    public bool IsShow;

    /// <summary>
    /// 奖励 { 道具Id: 数量 }
    /// </summary>
    public JsonObject AwardList;

    public GetWelFare(JsonObject jo) : base("GetWelFare", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // A missing status falls back to NOTCAN. Any other number is cast as it is, with no
            // check against the enum.
            AwardStatus = (WelFareAwardStatus)Utils.GetInt(jo, "status", (int)WelFareAwardStatus.NOTCAN);
            // IsShow stays false unless result is 0, whatever the isShow field says.
            IsShow = result == 0 && Utils.GetBool(jo, "isShow", false);
            AwardList = Utils.GetJson(jo, "award");
        }
        catch (System.Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
