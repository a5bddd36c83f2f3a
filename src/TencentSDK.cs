/*
 * Login records the chosen type in CurType and sends it as loginType JSON to the Android doLoginEx
 * call.
 */
using SimpleJson;

public class TencentSDK : Singleton<TencentSDK>
{
    public TencentLoginType CurType = TencentLoginType.None;
    public void Login(TencentLoginType type)
    {
        var json = new JsonObject();
        json["loginType"] = (int)type;
        CurType = type;
        SDKManager.Instance().CallAndroid("doLoginEx", json.ToString());
    }
}
