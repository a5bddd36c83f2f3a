// Stand-in for ShareSDK (MobTech's social sharing SDK, cn.sharesdk.unity3d): sharing is an outside
// service and is not rebuilt. The set-up calls are taken and kept for nothing; every share answers
// at once that nothing was shared (ResponseState.Fail).
using System.Collections;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo = 1,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24,
    }

    public enum ContentType
    {
        Image = 2,
        Webpage = 4,
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public class ShareSDK : MonoBehaviour
    {
        public static void open(string appKey)
        {
        }

        public static void setCallbackObjectName(string objectName)
        {
        }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
        {
        }

        public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            Hashtable error = new Hashtable();
            error["error_code"] = -1;
            error["error_msg"] = "sharing is not available: nothing was shared";
            resultHandler(ResponseState.Fail, type, null, error, true);
        }
    }
}

// ShareSDK's MiniJSON helper.
public static class ShareMiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json);
    }
}
