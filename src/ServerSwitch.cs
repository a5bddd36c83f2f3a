/*
 * Holds feature switches sent by the server. Seven of them start true in the constructor and the
 * rest start false. Init requests the risk-control config and, on a non-empty reply, overwrites
 * every flag from its keyed entry. Until that reply arrives, and for good if it is null or empty,
 * the constructor values stand.
 */
using SimpleJson;

// 通过服务器下发的风控配置文件
public class ServerSwitch : Singleton<ServerSwitch>
{
    public ServerSwitch()
    {
        ShowBroadCast = true;
        ShowRankingList = true;
        ShowServiceCall = true;
        OpenEmail = true;
        OpenNicknameModify = true;
        OpenPresentProp = true;
        OpenGuildSystem = true;
    }

    // 跑马灯开关
    public bool ShowBroadCast { get; private set; }
    // 排行榜开关
    public bool ShowRankingList { get; private set; }
    // 服务电话开关
    public bool ShowServiceCall { get; private set; }
    // 邮件按钮开关
    public bool OpenEmail { get; private set; }
    // 昵称修改开关
    public bool OpenNicknameModify { get; private set; }
    // 邮寄道具开关
    public bool OpenPresentProp { get; private set; }
    // 显示v2的大老板昵称
    public bool GreatRankVipText { get; private set; }
    // 公会系统开关
    public bool OpenGuildSystem { get; private set; }
    // 摇钱树开关
    public bool OpenMoneyTree { get; private set; }
    // 右侧活动按钮开关
    public bool OpenActivityBtn { get; private set; }
    // 物品兑换
    public bool OpenItemexchange { get; private set; }
    // 显示会长昵称开关
    public bool ShowPresidentName { get; private set; }
    // 显示玩家昵称开关
    public bool ShowPlayerName { get; private set; }
    // 私信开关
    public bool ShowLetter { get; private set; }
    //公会宣言开关
    public bool OpenGuildDec { get; private set; }

    public bool OpenGreenMode { get; private set; }

    public void Init()
    {
        JsonObject data = new JsonObject();
        data["Type"] = 1;
        // The request is asynchronous, so Init returns before any flag changes.
        MonoSingleton<Net>.Instance().Request(RequestPro.RiskControl, data, (js) =>
        {
            if (js == null || js.Count == 0)
            {
                return;
            }
            // A key missing from a non-empty reply defaults to true, so flags such as
            // OpenMoneyTree go from false to true even when the server omits them; only
            // OpenGreenMode defaults to false.
            ShowBroadCast = Utils.GetBool(js, "跑马灯", true);
            ShowRankingList = Utils.GetBool(js, "排行榜", true);
            ShowServiceCall = Utils.GetBool(js, "服务电话", true);
            OpenEmail = Utils.GetBool(js, "邮件按钮", true);
            OpenNicknameModify = Utils.GetBool(js, "昵称修改", true);
            OpenPresentProp = Utils.GetBool(js, "邮寄道具", true);
            OpenGuildSystem = Utils.GetBool(js, "公会系统", true);
            GreatRankVipText = Utils.GetBool(js, "大佬榜昵称", true);
            ShowLetter = Utils.GetBool(js, "私信", true);
            OpenMoneyTree = Utils.GetBool(js, "摇钱树", true);
            OpenActivityBtn = Utils.GetBool(js, "活动按钮", true);
            ShowPresidentName = Utils.GetBool(js, "会长昵称", true);
            ShowPlayerName = Utils.GetBool(js, "昵称显示", true);
            OpenGuildDec = Utils.GetBool(js, "公会宣言", true);
            OpenGreenMode = Utils.GetBool(js, "绿色模式", false);
        });

    }

}
