/*
 * Holds every feature switch as a read-only property filled by SetVersionSwitch. Each value is
 * read from a JSON object under its own property name, with a built-in default when the key is
 * missing. The constructor passes null so the singleton starts out on defaults. Each later call
 * rewrites every property at once, so a switch left out of a newer object goes back to its default
 * instead of keeping its old value.
 */
using SimpleJson;

/// <summary>
/// 版本开关：CDN 的 version.txt 中 versionSwitch 字段下发（ResourceMgr.GetVersion），
/// 读本地 CDN 时为 null，全部取默认值。字段名即开关名。
/// </summary>
public class VersionSwitch : Singleton<VersionSwitch>
{
    public VersionSwitch()
    {
        // Reads made before any version file arrives therefore see the chosen defaults, such as
        // true for most entries, instead of false, zero or null.
        SetVersionSwitch(null);
    }

    // 版本更新
    public bool VersionUpdate { get; private set; }
    public string VersionUpdateCode { get; private set; }
    // 审核模式：隐藏兑换、客服、版本号等
    public bool OpenAppraisal { get; private set; }
    /// <summary>
    /// Test and channel markers; all three default to false.
    /// </summary>
    public bool IsTest { get; private set; }
    public bool IsXiaoMi { get; private set; }
    public bool IsYQS { get; private set; }
    // 上报玩家操作
    public bool GetHandle { get; private set; }
    // 防沉迷、实名认证
    public bool OpenAntiIndulgence { get; private set; }
    public bool ShowCommonAntiIndulgence { get; private set; }
    public bool OpenAuthentication { get; private set; }
    // 登录方式
    public bool ShowLogIn { get; private set; }
    public bool ShowQuickLogin { get; private set; }
    public bool ShowWechatLogin { get; private set; }
    public bool ShowPhoneRegister { get; private set; }
    // 充值：2 为先选支付方式
    public int PayType { get; private set; }
    public bool ShowRechargeContent { get; private set; }
    public string RechargeContent { get; private set; }
    // 客服
    public string CallQQCode { get; private set; }
    public string CallGZH { get; private set; }
    public bool OpenCallQQVipLimit { get; private set; }
    public int CallQQVipLimit { get; private set; }
    public bool ShowContactCustomerInFix { get; private set; }
    // 功能入口
    public bool ShowAnnoucement { get; private set; }
    public bool ShowBroadCast { get; private set; }
    public bool WorldChat { get; private set; }
    public bool OpenChat { get; private set; }
    public bool OpenActive { get; private set; }
    public bool OpenExtraGame { get; private set; }
    public bool ShowPop { get; private set; }
    public bool ShowMajor { get; private set; }
    public bool ShowDuplicate { get; private set; }
    public bool OpenDragonNestRoom { get; private set; }
    public bool ShowNuclearWar { get; private set; }
    public bool ShowNuclearWarBulletConvert { get; private set; }
    public bool OpenDeleteAccount { get; private set; }
    public bool OpenPuzzleDonate { get; private set; }
    public bool OpenItemexchange { get; private set; }
    public bool ShowExchange { get; private set; }
    public bool ShowNoviceAward { get; private set; }
    public bool ShowFifteenHf { get; private set; }
    public bool ShowHuafeiPao { get; private set; }
    public bool ShowVoucherCount { get; private set; }
    public bool ShowVoucherLottery { get; private set; }
    public bool ShowVoucherPop { get; private set; }
    public bool ShowNewPlayAccRechange { get; private set; }
    public bool ShowSupplyPackage { get; private set; }
    public bool ShowFiveBill { get; private set; }

    public void SetVersionSwitch(JsonObject js)
    {
        // Defaults split by kind. Update, review mode, test and channel markers and player-action
        // reporting start off. Anti-addiction, real-name checks, login options, customer-service
        // entry and almost every feature entry start on.
        VersionUpdate = Utils.GetBool(js, "VersionUpdate", false);
        // String switches default to empty.
        VersionUpdateCode = Utils.GetString(js, "VersionUpdateCode", string.Empty);
        OpenAppraisal = Utils.GetBool(js, "OpenAppraisal", false);
        IsTest = Utils.GetBool(js, "IsTest", false);
        IsXiaoMi = Utils.GetBool(js, "IsXiaoMi", false);
        IsYQS = Utils.GetBool(js, "IsYQS", false);
        GetHandle = Utils.GetBool(js, "GetHandle", false);
        // These three default to true, so without a version file the anti-addiction and real-name
        // checks stay active.
        OpenAntiIndulgence = Utils.GetBool(js, "OpenAntiIndulgence", true);
        ShowCommonAntiIndulgence = Utils.GetBool(js, "ShowCommonAntiIndulgence", true);
        OpenAuthentication = Utils.GetBool(js, "OpenAuthentication", true);
        // All four login options are shown unless the file sends false for them.
        ShowLogIn = Utils.GetBool(js, "ShowLogIn", true);
        ShowQuickLogin = Utils.GetBool(js, "ShowQuickLogin", true);
        ShowWechatLogin = Utils.GetBool(js, "ShowWechatLogin", true);
        ShowPhoneRegister = Utils.GetBool(js, "ShowPhoneRegister", true);
        // Defaults to 1, so the choose-payment-first flow (2) only applies when the file sends it.
        PayType = Utils.GetInt(js, "PayType", 1);
        // The recharge text is shown only when this flag arrives true; the text itself defaults to
        // empty.
        ShowRechargeContent = Utils.GetBool(js, "ShowRechargeContent", false);
        RechargeContent = Utils.GetString(js, "RechargeContent", string.Empty);
        CallQQCode = Utils.GetString(js, "CallQQCode", string.Empty);
        CallGZH = Utils.GetString(js, "CallGZH", string.Empty);
        // The VIP gate for the QQ contact is off, with a limit of 0, unless both keys are sent.
        OpenCallQQVipLimit = Utils.GetBool(js, "OpenCallQQVipLimit", false);
        CallQQVipLimit = Utils.GetInt(js, "CallQQVipLimit", 0);
        ShowContactCustomerInFix = Utils.GetBool(js, "ShowContactCustomerInFix", true);
        // From here on every switch defaults to true, so an entry is hidden only when the file
        // sends false under that exact key. Keys must be spelled as written here, for example
        // ShowAnnoucement and ShowNewPlayAccRechange.
        ShowAnnoucement = Utils.GetBool(js, "ShowAnnoucement", true);
        ShowBroadCast = Utils.GetBool(js, "ShowBroadCast", true);
        WorldChat = Utils.GetBool(js, "WorldChat", true);
        OpenChat = Utils.GetBool(js, "OpenChat", true);
        OpenActive = Utils.GetBool(js, "OpenActive", true);
        OpenExtraGame = Utils.GetBool(js, "OpenExtraGame", true);
        ShowPop = Utils.GetBool(js, "ShowPop", true);
        ShowMajor = Utils.GetBool(js, "ShowMajor", true);
        ShowDuplicate = Utils.GetBool(js, "ShowDuplicate", true);
        OpenDragonNestRoom = Utils.GetBool(js, "OpenDragonNestRoom", true);
        ShowNuclearWar = Utils.GetBool(js, "ShowNuclearWar", true);
        ShowNuclearWarBulletConvert = Utils.GetBool(js, "ShowNuclearWarBulletConvert", true);
        OpenDeleteAccount = Utils.GetBool(js, "OpenDeleteAccount", true);
        OpenPuzzleDonate = Utils.GetBool(js, "OpenPuzzleDonate", true);
        OpenItemexchange = Utils.GetBool(js, "OpenItemexchange", true);
        ShowExchange = Utils.GetBool(js, "ShowExchange", true);
        ShowNoviceAward = Utils.GetBool(js, "ShowNoviceAward", true);
        ShowFifteenHf = Utils.GetBool(js, "ShowFifteenHf", true);
        ShowHuafeiPao = Utils.GetBool(js, "ShowHuafeiPao", true);
        ShowVoucherCount = Utils.GetBool(js, "ShowVoucherCount", true);
        ShowVoucherLottery = Utils.GetBool(js, "ShowVoucherLottery", true);
        ShowVoucherPop = Utils.GetBool(js, "ShowVoucherPop", true);
        ShowNewPlayAccRechange = Utils.GetBool(js, "ShowNewPlayAccRechange", true);
        ShowSupplyPackage = Utils.GetBool(js, "ShowSupplyPackage", true);
        ShowFiveBill = Utils.GetBool(js, "ShowFiveBill", true);
    }
}
