/*
 * Hosts a UniWebView page inside a letterboxed area with space reserved at the top. Init either
 * loads a given URL directly (normalurl, pay) or first requests a page token and builds the URL
 * from it. LoadView hooks the view's events and shows it, and OnTurnOff unhooks and destroys the
 * view and hides this panel. Page messages become game notifications, and for pay pages the
 * returned text goes to Android on close.
 */
using System.Text;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIWebView : MonoBehaviour
{
    protected Transform m_TurnOff;
    protected Transform m_page;
    protected UniWebView m_webView;
    /// <summary>
    /// Static, so all instances share one set of insets, which each Awake recomputes.
    /// </summary>
    protected static Insert m_insert = new Insert();
    protected string m_url;
    protected string m_reqId;
    protected PageType m_type;
    protected string m_urlWeb;

    private void Awake()
    {
        m_TurnOff = this.transform.Find("turnOff");
        Utils.OnClick(m_TurnOff, OnTurnOff);

        // The top value is in design-resolution units and reserves space above the page.
        CalculeInsert(53, 0, 0, 0);
    }

    private void DoWebPay()
    {
        MonoSingleton<SDKManager>.Instance().CallAndroid("doPayWeb", m_urlWeb);
    }

    protected virtual void LoadView(string token)
    {
        NGUIDebug.Log(token + " Time :" + Time.time);

        if (m_type != PageType.normalurl)
        {
            switch (m_type)
            {
                case PageType.active:
                    // The enum formats as its name in {0}. Active pages also get the request id
                    // from OnGetRequestId and a fixed 1280 by 760 size.
                    m_url = string.Format(Define.EXCHANGE_WEB + "/{0}?token={1}&requestId={2}&w={3}&h={4}", m_type, token, m_reqId, 1280, 760);
                    break;
                case PageType.exchange:
                    m_url = string.Format(Define.EXCHANGE_WEB + "/{0}?token={1}", m_type, token);
                    break;
                default:
                    break;
            }
        }

        NGUIDebug.Log(m_url);

        // Events are attached on every load while the panel is active and removed in OnTurnOff, so
        // each load pairs with a turn-off.
        if (this.transform.gameObject.activeInHierarchy)
        {
            m_webView.OnLoadComplete += OnLoadComplete;
            m_webView.OnWebViewShouldClose += OnWebViewShouldClose;
            m_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            m_webView.OnReceivedMessage += OnReceivedMessage;

            // Pay pages register the alipays and weixin schemes. A message received on a pay page
            // is kept as m_urlWeb and sent to Android's doPayWeb when the view closes.
            if (m_type == PageType.pay)
            {
                m_webView.SetShowSpinnerWhenLoading(false);
                m_webView.AddUrlScheme("alipays");
                m_webView.AddUrlScheme("weixin");
            }
            else
            {
                m_webView.SetShowSpinnerWhenLoading(true);
            }          

            m_webView.url = m_url;
            NGUIDebug.Log("start show");
            m_webView.Load();
            m_webView.Show();
        }
    }

    private void CalculeInsert(int top, int left, int bottom, int right)
    {
        float scale_x = Screen.width;
        float scale_y = Screen.height;
        float radio_x = Define.SCREEN_WIDTH;
        float radio_y = Define.SCREEN_HEIGHT;

        float space_x = 0;
        float space_y = 0;
        float screen_x = 1;
        float screen_y = 1;

        int sp_x = 0;
        int sp_y = 0;
        int height = 0;

        // Compares the design and screen aspect ratios to size the letterbox bars. For example, a
        // 16:9 design on a 4:3 screen takes this branch: screen_y = 9·4/16/3 = 0.75 and space_y =
        // 0.125, so 12.5% bars sit above and below. Equal ratios take neither branch and leave no
        // bars.
        if (radio_x / radio_y > scale_x / scale_y)
        {
            screen_x = 1;
            screen_y = radio_y * scale_x / radio_x / scale_y;
            space_y = (1 - screen_y) * 0.5f;
        }
        else if(radio_x / radio_y < scale_x / scale_y)
        {
            screen_y = 1;
            screen_x = radio_x * scale_y / radio_y / scale_x;
            space_x = (1 - screen_x) * 0.5f;
        }

        sp_x = (int)(space_x * UniWebViewHelper.screenWidth);
        sp_y = (int)(space_y * UniWebViewHelper.screenHeight);
        // Scales the top value from design height into the fitted area's share of the web view's
        // screen height, then adds it on top of the upper bar.
        height = (int)(top / radio_y * screen_y * UniWebViewHelper.screenHeight);

        m_insert.topInset       = sp_y + height;
        m_insert.bottomInset    = sp_y;
        m_insert.leftInset      = sp_x;
        m_insert.rightInset     = sp_x;
        NGUIDebug.Log(string.Format(" =top = {0}  bottom ={1}  left = {2}   right = {3}", m_insert.topInset, m_insert.bottomInset, m_insert.leftInset, m_insert.rightInset));
    }

    private void OnTurnOff(GameObject turn = null)
    {
        if (m_webView != null)
        {
            m_webView.Stop();
            m_webView.Hide();

            m_webView.OnLoadComplete -= OnLoadComplete;
            m_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            m_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
            m_webView.OnReceivedMessage -= OnReceivedMessage;

            Destroy(m_webView.gameObject);
        }

        // Runs even when the view is already gone. m_urlWeb is empty unless a pay-page message set
        // it.
        if (m_type == PageType.pay)
        {
            DoWebPay();
        }
        this.transform.gameObject.SetActive(false);
    }

    /**
     * initial of prama
     **/
    public virtual void Init(PageType type, string url = "")
    {
        MonoSingleton<BackEventMgr>.Instance().PushStack(this.transform, (o) => 
        {
            OnTurnOff();
        });

        m_type = type;
        m_urlWeb = string.Empty;
        if (m_webView == null)
        {
             m_webView = new GameObject("webview").AddComponent<UniWebView>();
        }

        // Pay and normal URLs load at once with an empty token; every other type waits for
        // OnReturnToken.
        if (m_type == PageType.normalurl || m_type == PageType.pay)
        {
            m_url = url;
            LoadView(string.Empty);
        }
        else
        {
            OnGetPagePermission();
        }
    }

    private void OnGetPagePermission()
    {
        JsonObject jb = new JsonObject();
        jb["pageID"] = (int)m_type;
        jb["requestID"] = OnGetRequestId();
        Debuger.Log(jb.ToString());
        MonoSingleton<Net>.Instance().Request(RequestPro.GetPagePermission, jb, OnReturnToken, true, true);
    }

    private string OnGetRequestId()
    {
        // Builds the device id, an underscore and Clock.TIMERequestId. The result is also kept in
        // m_reqId for the active-page URL.
        StringBuilder sb = new StringBuilder(MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        sb.Append("_" + Clock.TIMERequestId);
        Debuger.Log("m_reqId : " + sb.ToString());
        return m_reqId = sb.ToString();
    }

    private void OnReturnToken(JsonObject result)
    {
        GetPagePermission gpp = new GetPagePermission(result);
        // A failed parse or an empty token shows a not-open popup and closes the panel instead of
        // loading.
        if (!gpp.AnalysisDone || string.IsNullOrEmpty(gpp.token))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIVITY_NOT_OPEN");
            OnTurnOff();
            return;
        }

        LoadView(gpp.token);
    }

    private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        return new UniWebViewEdgeInsets(m_insert.topInset, m_insert.leftInset, m_insert.bottomInset, m_insert.rightInset);
    }

    /**
     * 来自网页的消息
     **/
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        NGUIDebug.Log("MessageFormWebView" + message.rawMessage);
        // On pay pages, any message, including webToClient ones, ends the view with its raw text
        // kept for DoWebPay.
        if (m_type == PageType.pay)
        {
            m_urlWeb = message.rawMessage;
            OnTurnOff();
        }

        if (webView != null && message.path.Equals("webToClient"))
        {
            if (message.args.ContainsKey("message"))
            {
                string msg = message.args["message"];
                if (!string.IsNullOrEmpty(msg))
                {
                    try
                    {
                        // The message argument is the numeric message type. Parameters are checked
                        // as paramsBool, then paramsInt, then paramsString, and only the first one
                        // present is sent.
                        UIGameMsgType msgObj = (UIGameMsgType)Utils.TryParseInt(msg);
                        if (message.args.ContainsKey("paramsBool"))
                        {
                            Utils.Notify(msgObj, System.Convert.ToBoolean(message.args["paramsBool"]));
                        }
                        else if (message.args.ContainsKey("paramsInt"))
                        {
                            Utils.Notify(msgObj, Utils.TryParseInt(message.args["paramsInt"]));
                        }
                        else if (message.args.ContainsKey("paramsString"))
                        {
                            Utils.Notify(msgObj, message.args["paramsString"]);
                        }
                        else
                        {
                            Utils.Notify(msgObj);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        NGUIDebug.Log("MessageFormWebView Error : " + ex.Message);
                    }
                    finally
                    {
                        // The panel closes after every webToClient message, whether sending it
                        // worked or threw.
                        OnTurnOff();
                    }
                }
            }
        }
    }

    /**
     * 手机物理返回键
     **/
    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Pushes the back handler again, then hides the panel if this is its own view. Returning
        // true lets UniWebView go ahead with closing.
        MonoSingleton<BackEventMgr>.Instance().PushStack(this.transform,(o)=>
        {
            OnTurnOff();
        });
        if (webView == m_webView)
        {
            this.transform.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        NGUIDebug.Log("OnLoadComplete Time :" + Time.time);
    }

    void OnApplicationPause()
    {
        // Any app pause closes the page, and a pay page then hands its result to Android.
        OnTurnOff(gameObject);
    }
}
