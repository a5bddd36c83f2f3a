/*
 * Wraps ShareSDK sharing for the game. Awake sets the singleton, opens the SDK, registers config
 * for SinaWeibo, WeChatMoments, WeChat and QQ, and fills m_platformHash with display names.
 * SharePlatform sends content through TryShareMessage, which records the content and platform
 * type. ShareResultHandler then either asks the server for a share reward through RequestShare or
 * shows a success pop, and ResponseShareData maps the server result to a pop. PushShareAwardData
 * turns a share template's awards into JSON records, analytics events, an award pop and a refresh
 * notice.
 */
using System;
using System.Collections;
using System.IO;
using cn.sharesdk.unity3d;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class ShareSdkUtils : MonoSingleton<ShareSdkUtils>
{
    /// <summary>
    /// Appended to the Weibo text and sent as url on every share.
    /// </summary>
    public string ShareURL => "http://www.sharegame.example";

    private Transform m_transform;

    private Transform m_root;


    /// <summary>
    /// Maps each configured PlatformType to its display name. It is filled in Awake and exposed
    /// through GetHashTable.
    /// </summary>
    private Hashtable m_platformHash = new Hashtable();
    /// <summary>
    /// Set by TryShareMessage and read by ShareResultHandler, so it holds the content type of the
    /// latest share request when a result arrives.
    /// </summary>
    private ContentType m_contentType;
    /// <summary>
    /// Also set on each share, then passed to the analytics call in PushShareAwardData.
    /// </summary>
    private PlatformType m_platformType;
    private Transform m_trans;

    public Hashtable GetHashTable
    {
        get { return this.m_platformHash; }
    }

    /// <summary>
    /// Creates a separate ShareSdk object hosting the ShareSDK component. The object name and the
    /// name passed to setCallbackObjectName are the same string, and DontDestroyOnLoad keeps the
    /// object across scene loads.
    /// </summary>
    protected override void Init()
    {
        GameObject shareSdk = new GameObject("ShareSdk");
        shareSdk.AddComponent<ShareSDK>();
        ShareSDK.setCallbackObjectName("ShareSdk");
        GameObject.DontDestroyOnLoad(shareSdk);
    }

    private void Awake()
    {
        // _instance is set only when empty, so a second component does not replace the first.
        if (_instance == null)
            _instance = this;

        m_transform = transform;
        //初始化 
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        //新浪微博
        Hashtable xinwei = new Hashtable();
        xinwei.Add("app_key", "YOUR_WEIBO_APP_KEY");
        xinwei.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        xinwei.Add("redirect_uri", "https://api.weibo.com/oauth2/default.html");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, xinwei);


        //微信朋友圈
        Hashtable weixinQuan = new Hashtable();
        weixinQuan.Add("app_id", "YOUR_WECHAT_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, weixinQuan);

        //微信好友
        Hashtable weixin = new Hashtable();
        weixin.Add("app_id", "YOUR_WECHAT_APP_ID");
        weixin.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.WeChat, weixin);

        //QQ
        Hashtable qq = new Hashtable();
        qq.Add("app_id", "YOUR_QQ_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.QQ, qq);

        // The keys match the four platforms configured above.
        m_platformHash.Add(PlatformType.WeChat, "微信");
        m_platformHash.Add(PlatformType.QQ, "QQ");
        m_platformHash.Add(PlatformType.WeChatMoments, "朋友圈");
        m_platformHash.Add(PlatformType.SinaWeibo, "新浪微博");

    }

    public void CurrentScreenImage()
    {
    }


    /// <summary>
    /// Captures the full screen as a JPG at persistentDataPath/Screenshot.jpg, the path
    /// TryShareMessage attaches as image. The rect multipliers 0f and 5/5f give origin 0,0 with
    /// full width and height, so a 1920x1080 screen yields a 1920x1080 RGB24 texture.
    /// </summary>
    IEnumerator CaptureScreenshot()
    {
        StopCoroutine("CaptureScreenshot");
        Rect m_Rect = new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width * 5 / 5f, Screen.height * 5 / 5f);
        Texture2D screenShot = new Texture2D((int) m_Rect.width, (int) m_Rect.height, TextureFormat.RGB24, false);
        // ReadPixels runs only after WaitForEndOfFrame, so the frame has finished rendering before
        // its pixels are read.
        yield return new WaitForEndOfFrame();
        screenShot.ReadPixels(m_Rect, 0, 0);
        screenShot.Apply();

        byte[] bytes = screenShot.EncodeToJPG();
        var filename = Application.persistentDataPath + "/Screenshot.jpg";
        // A write failure is only logged, and the log and notify lines below still run.
        try
        {
            File.WriteAllBytes(filename, bytes);
        }
        catch (Exception ex)
        {
            Debuger.Log("ex==" + ex);
        }

        Debuger.Log(string.Format("截屏了一张图片: {0}", filename));
        // The screen view notice is sent with true once this step finishes, whether or not the
        // file write succeeded.
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Switch_ScreentView, true);
    }

    // 整体的一个统一调用接口
    public void SharePlatform(PlatformType type, string messge, ContentType messageType)
    {
        // Every share made through this entry uses ShareResultHandler as its result callback.
        TryShareMessage(type, messge, messageType, ShareResultHandler);
    }

    private void TryShareMessage(PlatformType type, string text, ContentType messageType,
        ShareResultEvent ShareResultHandler)
    {
        // This is the same path CaptureScreenshot writes, so an earlier capture is attached when
        // the file is present.
        string path = Application.persistentDataPath + "/Screenshot.jpg";
        m_contentType = messageType;
        m_platformType = type;
        // For image shares the Screenshot texture from Resources is encoded and written over that
        // path first, so the attached image is that resource.
        if (messageType == ContentType.Image)
        {
            Texture2D tex2d = Resources.Load("Screenshot") as Texture2D;
            File.WriteAllBytes(path, tex2d.EncodeToJPG());
            NGUIDebug.Log(string.Format("拷贝一张图片: {0}", path));
        }

        Hashtable content = new Hashtable();
        // Weibo gets ShareURL appended to its text, while other platforms get the text unchanged.
        if (type == PlatformType.SinaWeibo)
        {
            content["content"] = text + ShareURL;
            content["type"] = Convert.ToString(ContentType.Image);
        }
        else
        {
            content["content"] = text;
            content["type"] = Convert.ToString((int) messageType);
        }

        // image is set only when the file exists, so a text share with no earlier capture goes out
        // without an image.
        if (File.Exists(path))
        {
            content["image"] = path;
        }

        content["title"] = Localization.Get("GAMENAME");
        content["url"] = ShareURL;
        content["type"] = Convert.ToString((int) messageType);
        content["description"] = "示例游戏";
        content["disableSSOWhenAuthorize"] = false;
        // A new ShareResultEvent wraps the handler on each call.
        ShareResultEvent rEvent = new ShareResultEvent(ShareResultHandler);
        ShareSDK.shareContent(type, content, rEvent);
    }

    /// <summary>
    /// 分享结果回调事件
    /// </summary>
    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error,
        bool end)
    {
        if (state == ResponseState.Success)
        {
            NGUIDebug.Log("分享成功");
            NGUIDebug.Log(ShareMiniJSON.jsonEncode(shareInfo));

            // Looks up ShareView under UI Root to tell whether the share screen is open.
            Transform root = GameObject.Find("UI Root").transform;

            Transform share = root.Find("ShareView");

            // A successful image share made while ShareView is active asks the server for the
            // reward and skips the local success pop. ResponseShareData then decides which pop
            // appears.
            if (m_contentType == ContentType.Image && share.gameObject.activeInHierarchy)
            {
                RequestShare(type);
                return;
            }

            UIPopsMgr.Instance().CreateNormalPop("ShareSucess", Array.Empty<string>());
        }
        else if (state == ResponseState.Fail)
        {
            // Failures and cancels are only logged, and no pop is shown for them here.
            NGUIDebug.Log("fail! error code = " + error["error_code"] +
                          "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            NGUIDebug.Log("分享取消 !");
        }
    }

    /// <summary>
    /// Sends the player's uid, the platform as an int and the device id as the share request.
    /// ResponseShareData handles the reply.
    /// </summary>
    public void RequestShare(PlatformType type)
    {
        var player = GameMgr.Instance().Self;
        JsonObject jo = new JsonObject();
        jo["uid"] = player.Uid;
        jo["platformType"] = (int) type;
        jo["deviceID"] = TalkingDataCommonApi.Instance().DeviceId;
        Debuger.Log("Send Share to Server" + jo);
        Net.Instance().Request(RequestPro.share, jo, ResponseShareData, true, true, string.Empty, null, 60f);
    }

    private void ResponseShareData(JsonObject msg)
    {
        Debuger.Log("显示领取数据" + msg);
        share shareResult = new share(msg);
        // A result of -2 shows DEVICE_ALREADY_GET and 0 shows ShareSucess. Any other value shows
        // ShareFail.
        if (shareResult.result == -2)
        {
            UIPopsMgr.Instance().CreateNormalPop("DEVICE_ALREADY_GET", Array.Empty<string>());
        }
        else if (shareResult.result == 0)
            UIPopsMgr.Instance().CreateNormalPop("ShareSucess", Array.Empty<string>());
        else
        {
            UIPopsMgr.Instance().CreateNormalPop("ShareFail", Array.Empty<string>());
        }
    }
    /// <summary>
    /// Returns before showing anything when the id is not in the ShareTemplate table.
    /// </summary>
    public void PushShareAwardData(int templateId)
    {
        var salaryCondition = new JsonArray();
        bool isSign = TemplateMgr<ShareTemplateMgr, ShareTemplate>.Dic.CheckID(templateId);
        if (!isSign)
            return;

        var shareTemplate = TemplateMgr<ShareTemplateMgr, ShareTemplate>.Dic[templateId];
        var awards = shareTemplate.AwardList;
        foreach (var award in awards)
        {
            var js = new JsonObject();
            // Each award's item template is looked up by ItemTemplateId. Its TemplateId is written
            // as Id, along with nums and a fixed type of share.
            var itemT = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[award.ItemTemplateId];
            js["Id"] = itemT.TemplateId;
            js["nums"] = award.Num;
            js["type"] = "share";
            salaryCondition.Add(js);
            Debuger.Log(js);
            // Sends one analytics event per award, tagged with the platform of the latest share
            // request.
            TalkingDataCommonApi.Instance().PlayerDailyShareEvents(itemT.TemplateId,award.Num, m_platformType);

        }


        // After the loop, one award pop shows the whole list, and the refresh notice carries the
        // template id.
        UIPopsMgr.Instance().CreateAwardPop(awards);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Share, templateId);
    }
}
