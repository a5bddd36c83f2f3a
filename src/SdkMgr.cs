using SimpleJson;

/// <summary>
/// 渠道SDK下发的配置项名称
/// </summary>
public class SdkConfig
{
    /// <summary>
    /// Key passed to getCfgInfo. Every key yields null there, so callers need a fallback.
    /// </summary>
    public const string SupplyPackageCfg = "supplyPackageCfg";   // 补给礼包
}

/// <summary>
/// 渠道SDK下发的配置
/// </summary>
public class SdkMgr
{
    /// <summary>
    /// Created by the static initializer, so Get never returns null.
    /// </summary>
    private static readonly SdkMgr m_instance = new SdkMgr();

    public static SdkMgr Get
    {
        get { return m_instance; }
    }

    /// <summary>
    /// 取配置，没有时返回 null。这里没有接入渠道SDK，SDK 不下发任何配置
    /// </summary>
    public JsonObject getCfgInfo(string key)
    {
        return null;
    }
}
