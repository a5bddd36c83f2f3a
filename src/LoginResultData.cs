/*
 * Turns a login response into read-only properties, reading each field once in the constructor.
 * Missing numbers become -1 and missing strings become empty. The maintenance fields come from the
 * nested "maintenanceInfo" object. IsWhiteList is true only when isWhiteList is exactly 1, and
 * EverbindPhone only when everBind is above 0.
 */
using SimpleJson;
using FrameWork;

public class LoginResultData
{
    public LoginResultData(JsonObject obj)
    {
        JsonObject maintenanceInfo = Utils.GetJson(obj, "maintenanceInfo");
        Uid = Utils.GetInt(obj, "uid", -1);
        Token = Utils.GetString(obj, "token", string.Empty);
        GateIp = Utils.GetString(obj, "gateIP", string.Empty);
        GatePort = Utils.GetInt(obj, "gatePort", -1);
        Result = Utils.GetInt(obj, "result", -1);
        IsWhiteList = Utils.GetInt(maintenanceInfo, "isWhiteList", -1) == 1;
        MaintenanceType = (MaintenanceType)Utils.GetInt(maintenanceInfo, "maintenanceType", -1);
        StartTime = Utils.GetString(maintenanceInfo, "openTime", string.Empty);
        EndTime = Utils.GetString(maintenanceInfo, "closeTime", string.Empty);
        PromotContent = Utils.GetString(maintenanceInfo, "content", string.Empty);
        BindPhone = Utils.GetString(obj, "phone", string.Empty);
        EverbindPhone = Utils.GetInt(obj, "everBind", -1) > 0;

        AccountType = (EN_ACCOUNT_TYPE)Utils.GetInt(obj, "registerType", -1);

        // Any registerType above Account is folded into Account, so no value above Account is
        // kept; a missing registerType stays -1 cast to the enum.
        if(AccountType > EN_ACCOUNT_TYPE.Account)
        {
            AccountType = EN_ACCOUNT_TYPE.Account;
        }
    }

    public int Uid { get; private set; }
    public string Token { get; private set; }
    public string GateIp { get; private set; }
    public int GatePort { get; private set; }
    public int Result { get; private set; }
    public bool IsWhiteList { get; private set; }
    public MaintenanceType MaintenanceType { get; private set; }
    public string StartTime { get; private set; }
    public string EndTime { get; private set; }
    public string PromotContent { get; private set; }
    public string BindPhone { get; private set; }
    public bool EverbindPhone { get; private set; }


    public EN_ACCOUNT_TYPE AccountType { get; private set; }
}
