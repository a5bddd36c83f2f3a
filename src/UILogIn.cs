/*
 * Drives the first login screen. Awake wires the buttons and shows or hides each login option from
 * VersionSwitch flags and the SDK platform. OnEnable refreshes the last-account label and the
 * agreement toggle, and Start tries a one-time automatic login. Quick, QQ and WeChat clicks all
 * enter OnCheckUserAgreement, which picks a handler by the clicked object's name and runs it only
 * after the agreement gates pass; the normal-login button goes through OnNormalLogin, which may
 * forward to the same dispatcher. Agreement state is shared through
 * AccountMgr.IsUserAgreementChecked and the PlayerPrefs "OneDay" key.
 */
using FrameWork;
using System;
using UnityEngine;



internal class UILogIn : MonoBehaviour
{
    /// <summary>
    /// Fields tagged NguiBufField are assigned nowhere in this class and are first read after the
    /// NguiBuf DeSerilize call in Awake, so any use of them must come after that call.
    /// </summary>
    [NguiBufField(new int[] { 0 })]
    private Transform m_btn_quicklogin;
    [NguiBufField(new int[] { 1 })]
    private Transform m_btn_normallogin;
    [NguiBufField(new int[] { 2 })]
    private UILabel m_lastAccount;
    [NguiBufField(new int[] { 3 })]
    private Transform m_btn_qqlogin;
    [NguiBufField(new int[] { 4 })]
    private Transform m_btn_wechatlogin;
    [NguiBufField(new int[] { 5 })]
    private UIToggle m_togCheckbox;
    [NguiBufField(new int[] { 6 })]
    private Transform m_btnOpen;
    [NguiBufField(new int[] { 7 })]
    private Transform m_btnOpenPrivacy1;
    [NguiBufField(new int[] { 8 })]
    private Transform m_btnOpenPrivacy2;
    [NguiBufField(new int[] { 9 })]
    private UILabel m_publishInfo;
    /// <summary>
    /// Static, so it outlives this component: only the first Start in the process tries auto-login,
    /// even if the screen is destroyed and recreated later.
    /// </summary>
    private static bool isFirst = true;

    void Awake()
    {
        var versionSwitch = Singleton<VersionSwitch>.Instance();
        // Must run before the click wiring below, which reads the tagged fields.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        // Quick, QQ and WeChat share OnCheckUserAgreement, which tells them apart only by
        // GameObject name; a button whose name matches no case does nothing when clicked.
        Utils.OnClick(m_btn_quicklogin, OnCheckUserAgreement, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btn_normallogin, OnNormalLogin, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btn_qqlogin, OnCheckUserAgreement, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btn_wechatlogin, OnCheckUserAgreement, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Account login is shown only when the version switch allows it and the platform is
        // NORMAL; the QQ button needs TENCENT, and WeChat needs both its switch and TENCENT.
        var showLogIn = versionSwitch.ShowLogIn && MonoSingleton<SDKManager>.Instance().GAME_SDK_PLATFORM == SDK_PLATFORM.NORMAL;
        var isTencernt = MonoSingleton<SDKManager>.Instance().GAME_SDK_PLATFORM == SDK_PLATFORM.TENCENT;
        var showQuickLogin = versionSwitch.ShowQuickLogin;
        var showWechatButton = versionSwitch.ShowWechatLogin && isTencernt;

        Utils.SetActive(m_btn_quicklogin, showQuickLogin);
        Utils.SetActive(m_btn_normallogin, showLogIn);
        // OnEnable runs after Awake and overrides this with whether a last account exists.
        Utils.SetActive(m_lastAccount, showLogIn);
        Utils.SetActive(m_btn_qqlogin, isTencernt);
        Utils.SetActive(m_btn_wechatlogin, showWechatButton);

        // Cptest builds start a quick login at once, before any agreement check.
        if (Define.VERSION_TYPE == VersionType.Cptest)
        {
            Main.Instance().OnQuickLogin();
        }
        // Copies the toggle into AccountMgr on every click; that flag is what the login gates
        // below read.
        Utils.OnClick(m_togCheckbox.transform, o =>
        {
            Singleton<AccountMgr>.Instance().IsUserAgreementChecked = m_togCheckbox.value;
        });

        Utils.OnClick(m_btnOpen, o => { Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.READING_MODE); });
        Utils.OnClick(m_btnOpenPrivacy1, o => { Singleton<UIPopsMgr>.Instance().CreateUIAgreementMsgPop(1); });
        Utils.OnClick(m_btnOpenPrivacy2, o => { Singleton<UIPopsMgr>.Instance().CreateUIAgreementMsgPop(2); });
        m_publishInfo.text = FrameWork.Define.PublishInfo;
    }

    void Start()
    {
        var sdkMgr = MonoSingleton<SDKManager>.Instance();

        // GetInt returns 0 when the key was never saved, so until "OneDay" is stored as non-zero
        // the agreement popup opens on entry.
        if (PlayerPrefs.GetInt("OneDay") == 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_LOGIN);

        }
        // isFirst is cleared before the agreement check, so if the agreement is unchecked on the
        // first Start, no later Start tries auto-login.
        if (isFirst)
        {
            isFirst = false;
            //隐私协议没同过
            if (!Singleton<AccountMgr>.Instance().IsUserAgreementChecked)
            {
                return;
            }
            // TENCENT auto-login shows the loading scene at progress 0 and hides this screen;
            // other platforms auto-login only when GAME_HAS_LOGIN is set and the quick-login type
            // is sdk.
            if (sdkMgr.GAME_SDK_PLATFORM == SDK_PLATFORM.TENCENT)
            {
                sdkMgr.loginMode = LoginMode.SDKLogin;
                Singleton<TencentSDK>.Instance().Login(TencentLoginType.Auto);
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0);
                gameObject.SetActive(false);
            }
            else if (sdkMgr.GAME_HAS_LOGIN && sdkMgr.GAME_SDK_QUICKLOGIN_TYPE == SDK_QUICKLOGIN_TYPE.sdk)
            {
                sdkMgr.loginMode = LoginMode.SDKLogin;
                sdkMgr.Login();
                gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        // Runs after Awake on every activation, so returning to this screen reloads the label and
        // the toggle from AccountMgr.
        var lastAccount = Singleton<AccountMgr>.Instance().LastQuickLoginAccount;
        Utils.SetActive(m_lastAccount, !string.IsNullOrEmpty(lastAccount));
        m_lastAccount.text = lastAccount;
        m_togCheckbox.value = Singleton<AccountMgr>.Instance().IsUserAgreementChecked;
    }

    void OnCheckUserAgreement(GameObject go)
    {
        Action callBack = null;
        // Maps button names to handlers; Btn_NormalLogIn arrives here only when OnNormalLogin
        // forwards its click.
        switch (go.name)
        {
            case "Btn_QuickLogIn":
                callBack = OnQuickLogin;
                break;
            case "Btn_QQLogIn":
                callBack = OnQQLogin;
                break;
            case "Btn_WechatlLogIn":
                callBack = OnWechatLogin;
                break;
            case "Btn_NormalLogIn":
                callBack = OnSDKLogin;
                break;
            default: break;
        }

        // An unmatched name returns here, before any agreement popup or tip.
        if (callBack == null)
        {
            return;
        }

        //检查用户协议
        if (PlayerPrefs.GetInt("OneDay") == 0)
        {
            // The OneDay check comes first: while that key is 0 the agreement popup opens and the
            // checkbox state is not consulted.
            Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_LOGIN);

        }
        else if (Singleton<AccountMgr>.Instance().IsUserAgreementChecked)
        {
            callBack();
        }
        else
        {
            // Checkbox unticked: only a tip is shown and no login starts.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_USERAGREEMENT_TIP");
        }
    }
    /// <summary>
    /// Guarded by GameStatus_AccountUnLogin, so taps in any other status only show a popup.
    /// </summary>
    void OnQuickLogin()
    {
        var sdkMgr = MonoSingleton<SDKManager>.Instance();
        if (Main.Instance().GameStatus == global::GameStatus.GameStatus_AccountUnLogin)
        {
            PlayerHandleGet.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ButtonClick, "快速开始按钮");
            TimeDebug.Log("点击快速登录，时间：{0}");
            if (sdkMgr.GAME_HAS_LOGIN)
            {
                // On TENCENT the local quick login runs first, then a Guest SDK login.
                if (sdkMgr.GAME_SDK_PLATFORM == SDK_PLATFORM.TENCENT) //特殊处理 腾讯SDK
                {
                    QuickLogin();
                    Singleton<TencentSDK>.Instance().Login(TencentLoginType.Guest);
                }
                else
                {
                    //在快速登录像都有的情况下如何处理
                    switch (sdkMgr.GAME_SDK_QUICKLOGIN_TYPE)
                    {
                        case SDK_QUICKLOGIN_TYPE.quick:
                            {
                                QuickLogin();
                                break;
                            }
                        // quickAndSdk starts both the SDK login and the local quick login; sdk
                        // sets loginMode to SDKLogin before calling Login.
                        case SDK_QUICKLOGIN_TYPE.quickAndSdk:
                            {
                                sdkMgr.Login();
                                QuickLogin();
                                break;
                            }
                        case SDK_QUICKLOGIN_TYPE.sdk:
                            {
                                sdkMgr.loginMode = LoginMode.SDKLogin;
                                sdkMgr.Login();
                                break;
                            }
                        default:
                            break;
                    }
                }
                return;
            }
            // Without GAME_HAS_LOGIN the local quick login is the only path.
            QuickLogin();
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("正在登录中");
        }
    }

    /// <summary>
    /// Shows the loading scene at progress 0 and hides this screen before Main.OnQuickLogin is
    /// called.
    /// </summary>
    void QuickLogin()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0);
        gameObject.SetActive(false);
        Main.Instance().OnQuickLogin();
    }

    /// <summary>
    /// Repeats the OneDay and checkbox gates itself, since this button is not routed through
    /// OnCheckUserAgreement first.
    /// </summary>
    void OnNormalLogin(GameObject go)
    {
        if (PlayerPrefs.GetInt("OneDay") == 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_LOGIN);
        }
        else if (Singleton<AccountMgr>.Instance().IsUserAgreementChecked)
        {
            PlayerHandleGet.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ButtonClick, "账号登录按钮");

            var sdkMgr = MonoSingleton<SDKManager>.Instance();
            // With a self account system or no SDK login, the account/password window replaces
            // this screen (the phone variant when ShowPhoneRegister is set). Otherwise the click
            // goes to OnCheckUserAgreement, which maps Btn_NormalLogIn to OnSDKLogin once the same
            // gates pass again.
            if (sdkMgr.GAME_HAS_SELF_ACCOUT || !sdkMgr.GAME_HAS_LOGIN)
            {
                gameObject.SetActive(false);
                if (Singleton<VersionSwitch>.Instance().ShowPhoneRegister)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILOGINANDREGISTERPHONE);
                }
                else
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILOGINANDREGISTER);

                }
            }
            else
            {
                OnCheckUserAgreement(go);
            }
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_USERAGREEMENT_TIP");
        }
    }

    void OnSDKLogin()
    {
        gameObject.SetActive(false);
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0);
        // loginMode is assigned before Login is called, the same order used in the other SDK login
        // paths.
        MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.SDKLogin;
        MonoSingleton<SDKManager>.Instance().Login();
    }

    /// <summary>
    /// Unlike QuickLogin, this and OnQQLogin keep this screen visible and show no loading scene;
    /// they only set loginMode and start the WeChat or QQ login type.
    /// </summary>
    void OnWechatLogin()
    {
        if (Main.Instance().GameStatus == global::GameStatus.GameStatus_AccountUnLogin)
        {
            PlayerHandleGet.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ButtonClick, "快速开始按钮");
            TimeDebug.Log("点击快速登录，时间：{0}");
            MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.SDKLogin;
            Singleton<TencentSDK>.Instance().Login(TencentLoginType.WeChat);
            return;
        }
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("正在登录中");
    }

    void OnQQLogin()
    {
        if (Main.Instance().GameStatus == global::GameStatus.GameStatus_AccountUnLogin)
        {
            PlayerHandleGet.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ButtonClick, "快速开始按钮");
            TimeDebug.Log("点击快速登录，时间：{0}");
            MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.SDKLogin;
            Singleton<TencentSDK>.Instance().Login(TencentLoginType.QQ);
            return;
        }
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("正在登录中");
    }
}
