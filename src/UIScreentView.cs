/*
 * Shows the saved screenshot and lets the player share it to QQ, Sina Weibo, WeChat or WeChat
 * Moments through ShareSdkUtils. Awake finds the back button, the two image views and the four
 * share buttons and wires their click handlers. Each enable loads Screenshot.jpg from the
 * persistent data path into both views, falling back to the "Screenshot" resource when loading
 * fails. Share clicks are gated by isStatus, which blocks further shares for one second after each
 * one. Closing sends a switch notification rather than deactivating the panel itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cn.sharesdk.unity3d;
using FrameWork;

public class UIScreentView : MonoBehaviour
{
    private Transform m_transform;        // the panel this script is attached to
    private Transform m_backButton;
    private UITexture m_realImage;

    /// <summary>
    /// Receives the same texture and size as m_realImage in ReplaceTexture.
    /// </summary>
    private UITexture m_shadowImage;

    private Transform m_qq, m_weibo, m_wechat, m_weixin;
    private Transform m_grid;
    //注意按钮状态
    private bool isStatus = true;

    // Initialisation
    private void Awake()
    {
        m_transform = transform;
        m_backButton = m_transform.Find("BgFrame/ExitButton");
        m_realImage = m_transform.Find("BgFrame/RealView/ScreentImage").GetComponent<UITexture>();
        m_shadowImage = m_transform.Find("BgFrame/ShadowView/ScreentImage").GetComponent<UITexture>();

        m_grid = m_transform.Find("buttons");
        m_qq = m_grid.Find("qq");
        m_weibo = m_grid.Find("weibo");
        m_wechat = m_grid.Find("wechat");
        m_weixin = m_grid.Find("weixin");


        UIListener();
    }

    private void OnEnable()
    {
        // Coroutines stop when the object is deactivated, so a RevertStatus cut off by closing the
        // panel would leave isStatus false; resetting it here re-enables the buttons.
        isStatus = true;
        // Reloads on every open so the latest screenshot file is shown.
        StartCoroutine(ReplaceTexture());
    }

    /// <summary>
    /// 添加 UI 设置
    /// </summary>
    private void UIListener()
    {
       
        UIEventListener.Get(m_backButton.gameObject).onClick = OnCloseScreentView;

        UIEventListener.Get(m_qq.gameObject).onClick = OnShareQQ;
        UIEventListener.Get(m_weibo.gameObject).onClick = OnShareWeiBo;
        UIEventListener.Get(m_wechat.gameObject).onClick = OnShareWeChat;
        UIEventListener.Get(m_weixin.gameObject).onClick = OnShareWeiXin;
    }

    /// <summary>
    /// 分享QQ
    /// </summary>
    /// <param name="obj"></param>
    private void OnShareQQ(GameObject obj)
    {
        NGUIDebug.Log("OnShareQQ=" + isStatus);
        if (isStatus)
        {
            // The text is the localized TEXT_PLAY_OUR_GAME pattern with the localized GAMENAME
            // filled into its placeholder.
            MonoSingleton<ShareSdkUtils>.Instance().SharePlatform(cn.sharesdk.unity3d.PlatformType.QQ, string.Format(Localization.Get("TEXT_PLAY_OUR_GAME"), Localization.Get("GAMENAME")), ContentType.Image);
            // The gate is cleared after the call so repeated clicks within the next second are
            // ignored; the other three handlers follow the same pattern.
            isStatus = false;
            StartCoroutine(RevertStatus());
        }
    }

    /// <summary>
    /// 分享新浪微博
    /// </summary>
    /// <param name="obj"></param>
    private void OnShareWeiBo(GameObject obj)
    {
        if (isStatus)
        {
            MonoSingleton<ShareSdkUtils>.Instance().SharePlatform(cn.sharesdk.unity3d.PlatformType.SinaWeibo, string.Format(Localization.Get("TEXT_PLAY_OUR_GAME"), Localization.Get("GAMENAME")), ContentType.Image);
            isStatus = false;
            StartCoroutine(RevertStatus());
        }
    }

    /// <summary>
    /// 分享微信
    /// </summary>
    /// <param name="obj"></param>
    private void OnShareWeChat(GameObject obj)
    {
        if (isStatus)
        {
            MonoSingleton<ShareSdkUtils>.Instance().SharePlatform(cn.sharesdk.unity3d.PlatformType.WeChat, string.Format(Localization.Get("TEXT_PLAY_OUR_GAME"), Localization.Get("GAMENAME")), ContentType.Image);
            isStatus = false;
            StartCoroutine(RevertStatus());
        }
    }

    /// <summary>
    /// 分享朋友圈
    /// </summary>
    /// <param name="obj"></param>
    private void OnShareWeiXin(GameObject obj)
    {
        if (isStatus)
        {
            MonoSingleton<ShareSdkUtils>.Instance().SharePlatform(cn.sharesdk.unity3d.PlatformType.WeChatMoments, string.Format(Localization.Get("TEXT_PLAY_OUR_GAME"), Localization.Get("GAMENAME")), ContentType.Image);
            isStatus = false;
            StartCoroutine(RevertStatus());
        }
    }

    private IEnumerator RevertStatus()
    {
        StopCoroutine("RevertStatus");
        // Sets the one-second window before another share is accepted.
        yield return new WaitForSeconds(1.0f);
        isStatus = true;
    }

    private IEnumerator ReplaceTexture()
    {
        StopCoroutine("ReplaceTexture");
        string filename = Application.persistentDataPath + "/Screenshot.jpg";
        WWW www = new WWW("file:///" + filename);
        yield return www;
        // A null error means the file loaded; any error, such as a missing file, takes the
        // resource fallback.
        if (www.error == null)
        {
            // The 4x4 size is only a starting value, because LoadImageIntoTexture resizes the
            // texture to the decoded image.
            Texture2D webTexture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            www.LoadImageIntoTexture(webTexture);
            m_realImage.mainTexture = webTexture;
            // Loaded screenshots are always shown at 600x330, whatever their pixel size.
            m_realImage.width = 600;
            m_realImage.height = 330;

            m_shadowImage.mainTexture = webTexture;
            m_shadowImage.width = 600;
            m_shadowImage.height = 330;
        }
        else
        {
            // The fallback texture keeps its own width and height in both views.
            Texture defaultTexture = Resources.Load("Screenshot") as Texture;
            m_realImage.mainTexture = defaultTexture;
            m_realImage.width = defaultTexture.width;
            m_realImage.height = defaultTexture.height;

            m_shadowImage.mainTexture = defaultTexture;
            m_shadowImage.width = defaultTexture.width;
            m_shadowImage.height = defaultTexture.height;
        }
    }

    /// <summary>
    /// 关闭截屏界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseScreentView(GameObject obj)
    {
        // Sends false for the screenshot-view switch; hiding the panel is left to whatever handles
        // that message.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_ScreentView, false);
    }
}
