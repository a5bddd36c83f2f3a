/*
 * Runs the client's account lifecycle: HTTP login, device quick login, registration and
 * account-security requests, then a two-step socket handshake that goes to a gate server and then
 * to a connector server. Most HTTP requests share one pattern inside a coroutine: a JSON payload
 * passed through Encry_RSA, a time id from Clock.TIMERequestId, and an Encry_MD5 sign of time plus
 * payload, all posted as a WWWForm. A successful HTTP login stores uid and token and connects to
 * the gate. From then on, the shared GameStatus decides which handshake step a socket connect
 * completes, so the status must be set before each Connect call. The connector's entry reply
 * starts resource loading and the first data requests, while pause, disconnect and logout events
 * also move GameStatus.
 */
using FrameWork;
using JsonF = SimpleJson.JsonObject;
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using SimpleJson;
/// <summary>
/// Reached from elsewhere through MonoSingleton&lt;Main&gt;.Instance(). Several callbacks in this
/// class use that accessor rather than this, so they act on whichever instance the singleton
/// returns.
/// </summary>
public class Main : MonoSingleton<Main>
{
    /// <summary>
    /// Mirrors the last argument Unity passed to OnApplicationPause. It is false until the app is
    /// first paused.
    /// </summary>
    public bool IsPause { get { return m_isPause; } }
    /// <summary>
    /// Counts socket entries within one login. RequestDirectLogin resets it to 1, and each
    /// connector or reconnect entry sends the current value and then increments it. The first entry
    /// after a login sends times=1 and a later reconnect sends times=2.
    /// </summary>
    private int m_connectTimes = 1;
    /// <summary>
    /// Backing field m_acount is also written directly by OnCTSLogin. Its value is sent as
    /// "account" in the connector and reconnect entries and is saved through AddAccount after a
    /// successful login.
    /// </summary>
    public string Acount
    {
        get
        {
            return m_acount;
        }
        set
        {
            m_acount = value;
        }
    }
    /// <summary>
    /// Set from the HTTP login result in RequestDirectLogin. It is sent to the gate as "userName"
    /// and to the connector inside both the plain data and the encrypted tokenInfo.
    /// </summary>
    public int Uid
    {
        get
        {
            return m_uid;
        }

        set
        {
            m_uid = value;
        }
        
    }
    /// <summary>
    /// Holds the token from the HTTP login result. It leaves the client only inside the encrypted
    /// tokenInfo of the connector and reconnect entries.
    /// </summary>
    public string Token
    {
        get
        {
            return m_token;
        }
        set
        {
            m_token = value;
        }
    }
    /// <summary>
    /// Lets outside code read or override the entry counter that _serverConnected puts into
    /// tokenInfo.
    /// </summary>
    public int ConnectTimes
    {
        get
        {
            return m_connectTimes;
        }
        set
        {
            m_connectTimes = value;
        }
    }
    /// <summary>
    /// Becomes true only when the HTTP login returns result 10 together with IsWhiteList and a
    /// usable gate address. The logout delegate registered in Awake sets it back to false.
    /// </summary>
    public bool isWhiteList = false;
    /// <summary>
    /// Copied from the login result, and set to true after a bind that reports a new phone. The
    /// logout delegate clears it.
    /// </summary>
    public bool isEverBindPhone = false;
    /// <summary>
    /// Every assignment runs the setter's side effects, including assignments that leave the status
    /// unchanged. ChangeGameStatus adds a UI network tip on top of this setter.
    /// </summary>
    public GameStatus GameStatus
    {
        get
        {
            return m_gameStatus;
        }
        set
        {

            // Only the log lines depend on a real change. The login-view check below runs on every
            // assignment.
            if (m_gameStatus != value)
            {
                Debuger.Log("<color=white>NetStatus is Changed From " + m_gameStatus.ToString() + " to " + value.ToString() + "</color>");
				TimeDebug.Log("网络状态改变： From" + m_gameStatus.ToString() +" to "+value.ToString());
			}

            // Moving to AccountUnLogin while the login scene is shown reopens the login view and
            // removes the loading and login/register UIs. Because the check does not compare with
            // the old value, resetting an already unlogged status repeats this.
            if (value == global::GameStatus.GameStatus_AccountUnLogin && Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.LOGIN)
            {
                Utils.Notify(UIGameMsgType.UINotify_Popup_Login_View);
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.LOADSCENE);
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UILOGINANDREGISTER);
            }
            // Stored last so the logs above can print both the old and the new value.
            m_gameStatus = value;
        }
    }

    /// <summary>
    /// Holds the enum's default value until Awake assigns AccountUnLogin through the property.
    /// </summary>
    GameStatus m_gameStatus;
    bool m_isPause = false;

    string m_acount;
    /// <summary>
    /// Saved by OnCTSLogin only so RequestDirectLogin can pass it to AccountMgr.AddAccount after a
    /// successful login.
    /// </summary>
    string m_PassWord;
    int m_uid;
    /// <summary>
    /// Counts ticks of the pause clock while the app is in the background. On resume, a value of 20
    /// or more while playing disables the fish pool.
    /// </summary>
    float m_time = 0;
    string m_token;

    /// <summary>
    /// Assigns the starting status through the property so its side effects run. It also registers
    /// a logout callback that returns the status and both login flags to their logged-out values.
    /// </summary>
    void Awake()
    {
        GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate
        {
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            isWhiteList = false;
            isEverBindPhone = false;
        });
    }
    /// <summary>
    /// Chooses between logging in with stored quick-login credentials and asking the server for a
    /// device account. RequestDirectLogin calls it again after ClearQuickLoginInfo, and a
    /// 180-second Invoke calls it by name, so renaming this method also means changing those
    /// strings.
    /// </summary>
    public void OnQuickLogin()
    {
        MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.QuickLogin;
        string account = Singleton<AccountMgr>.Instance().LastQuickLoginAccount;
        string password = Singleton<AccountMgr>.Instance().LastQuickLoginPwd;

        if (!string.IsNullOrEmpty(account))
        {
            // A stored account without a password cannot log in. The user gets a one-button pop
            // and the status returns to AccountUnLogin without any request being made.
            if (string.IsNullOrEmpty(password))
            {
                PopObj obj = new PopObj();
                obj.Type = PopType.Button1PopView;
                obj.TextKey = "CecurityCenter22";
                Singleton<UIPopsMgr>.Instance().CreatePop(obj);
                GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            }
            else
            {
                OnCTSLogin(account, password, true);
            }
        }
        else
        {
            // With no stored account, IRequestQuickLogin asks the server for a device account and
            // continues into OnCTSLogin if that succeeds.
            StartCoroutine(IRequestQuickLogin());
        }
    }
    /// <summary>
    /// The socket handlers are registered here, before any connect. The gate connect that
    /// RequestDirectLogin later starts therefore reaches _serverConnected. Account and password are
    /// kept for the connector entry and for AddAccount.
    /// </summary>
    public void OnCTSLogin(string account, string pwd, bool isQuickLogin)
    {
        m_acount = account;
        m_PassWord = pwd;
        Net.Instance().On(Net.ON_CONNECTED, _serverConnected);
        Net.Instance().On(Net.ON_DISCONNECT, _serverDisConnected);
        Net.Instance().On(Net.ON_CONNECT_FAILED, _serverConnectFialed);
        GameStatus = global::GameStatus.GameStatus_AccountLogining;
        StartCoroutine(IRequestLogin(account, pwd, isQuickLogin));
    }
    /// <summary>
    /// Same handler setup and status as OnCTSLogin, but it stores no account or password and sends
    /// no HTTP login. The supplied action runs right away, with the status already at
    /// AccountLogining.
    /// </summary>
    public void OnThirdSkdLogin(Action action)
    {
        Net.Instance().On(Net.ON_CONNECTED, _serverConnected);
        Net.Instance().On(Net.ON_DISCONNECT, _serverDisConnected);
        Net.Instance().On(Net.ON_CONNECT_FAILED, _serverConnectFialed);
        GameStatus = global::GameStatus.GameStatus_AccountLogining;
        action();
    }
    // 链接失败
    void _serverConnectFialed(JsonObject msg)
    {
        // A type of 1 maps to TimeOut and 2 maps to NetworkException. Any other type is only
        // logged. Both mapped cases go through ChangeGameStatus, so the UI also gets
        // UINotify_Net_Tip.
        Debuger.Log("连接失败;" + msg);
        if (Convert.ToInt32(msg["type"]) == 1)
        {
            ChangeGameStatus(global::GameStatus.GameStatus_TimeOut);
            TimeDebug.Log("重连超时！");
        }
        if (Convert.ToInt32(msg["type"]) == 2)
        {
            ChangeGameStatus(global::GameStatus.GameStatus_NetworkException);
            Debuger.Log("网络异常！");
        }
    }
    //服务器login处理
    void _serverConnected(JsonObject obj)
    {
        // One handler serves every socket connect, and the current GameStatus decides which stage
        // just finished: GateConnecting, ConnectorConnecting or Reconnecting. A connect that
        // arrives under any other status is ignored.
        if (GameStatus == global::GameStatus.GameStatus_GateConnecting)
        {
            NGUIDebug.Log("gate is connected");
            // Advanced before the entry request so that a later connect under this status is not
            // treated as the gate stage again.
            GameStatus = global::GameStatus.GameStatus_GateConnected;
            JsonF json = new JsonF();
            json["userName"] = m_uid;
            TimeDebug.Log("入口服务器连接成功,请求gate.entryHandler.entry，时间：{0}");
            // Asks the gate for a connector address, keyed by uid. On result 0 the status becomes
            // ConnectorConnecting before Connect, so the next ON_CONNECTED falls into the
            // connector branch. A non-zero result does nothing here.
            Net.Instance().Request(RequestPro.entry, json, (res) =>
            {
                TimeDebug.Log("回调gate.entryHandler.entry，时间：{0}");
                entry entryParseData = new entry(res);
                if (entryParseData.result == 0)
                {
                    GameStatus = global::GameStatus.GameStatus_ConnectorConnecting;
                    Net.Instance().Connect(entryParseData.host, entryParseData.port);
                }
            }, true, true, null, () =>
            {
                MonoSingleton<Main>.Instance().GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_LOGIN_TOO_LONG_TIME");
            }, 60);
        }
        //入口服务器登录
        else if (GameStatus == global::GameStatus.GameStatus_ConnectorConnecting)
        {
            // NetMgr.NetEvents is called on each connector or reconnect connection, before that
            // connection's entry request is sent.
            NetMgr.Instance().NetEvents();
            GameStatus = global::GameStatus.GameStatus_ConnectorConnected;
            JsonF data = new JsonF();
            data["account"] = m_acount;
            data["uid"] = m_uid;
            data["version"] = FrameWork.Define.VERSION;
            // machineModel joins manufacturer and model with no separator.
            data["machineModel"] = MonoSingleton<SDKManager>.Instance().Manufacturer + MonoSingleton<SDKManager>.Instance().Model;

            // tokenInfo uses the same envelope as the HTTP forms. Inner JSON holding uid, token
            // and times goes through Encry_RSA, and sign is Encry_MD5 of the time id followed by
            // that encrypted text.
            JsonF data1 = new JsonF();
            data1.Add("uid", m_uid);
            data1.Add("token", m_token);
            data1.Add("times", m_connectTimes);
            string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(data1.ToString());
            string time = Clock.TIMERequestId;
            string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
            JsonF json = new JsonF();
            json.Add("time", time);
            json.Add("sign", md5Sign);
            json.Add("data", encodeDate);
            data["tokenInfo"] = json;
            // Incremented after data1 was built, so this request carries the value before the
            // increment. The first entry after a login sends 1 and leaves the counter at 2.
            m_connectTimes++;
            NGUIDebug.Log("Connect Game Server Success,Requesr:connector.entryHandler.entry" + data);
            TimeDebug.Log("连接服务器连接成功,开始请求connector.entryHandler.entry,时间：{0}");
            // The reply goes to _requestConnectorEnterCallBack. On the same 60 timeout path as the
            // gate request, the status returns to AccountUnLogin.
            Net.Instance().Request(RequestPro.requsetNewEntry, data, _requestConnectorEnterCallBack, true, true, null, () =>
            {
                MonoSingleton<Main>.Instance().GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_LOGIN_TOO_LONG_TIME");
            }, 60);
        }
        else if (GameStatus == global::GameStatus.GameStatus_Reconnecting)
        {
            // The status stays Reconnecting here. Only _reconnectEnterCallback moves it to
            // Reconnected or ReconnectFailed.
            TimeDebug.Log("GameStatus_Reconnecting，时间：{0}");
            NetMgr.Instance().NetEvents();

            // Builds the same payload as the connector entry, including the times increment, but
            // sends it as reconnetEntry.
            JsonF data = new JsonF();
            data["account"] = m_acount;
            data["uid"] = m_uid;
            data["version"] = FrameWork.Define.VERSION;
            data["machineModel"] = MonoSingleton<SDKManager>.Instance().Manufacturer + MonoSingleton<SDKManager>.Instance().Model;
            JsonF data1 = new JsonF();
            data1.Add("uid", m_uid);
            data1.Add("token", m_token);
            data1.Add("times", m_connectTimes);
            string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(data1.ToString());
            string time = Clock.TIMERequestId;
            string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
            JsonF json = new JsonF();
            json.Add("time", time);
            json.Add("sign", md5Sign);
            json.Add("data", encodeDate);
            data["tokenInfo"] = json;
            m_connectTimes++;
            NGUIDebug.Log("Reconnect Now：" + data);
            TimeDebug.Log("开始断线重连,时间：{0}");
            // Unlike the other two entry requests, this one passes null instead of a timeout
            // action, so a slow reply leaves the status unchanged.
            Net.Instance().Request(RequestPro.reconnetEntry, data, _reconnectEnterCallback, true, true, string.Empty, null, 60);
        }
    }

    public void OnCTSNormalRegister(string account, string pwd)
    {
        StartCoroutine(IRequestNormalRegister(account, pwd));
    }

    public void OnPhoneRegister(string account, string pwd, string code)
    {
        StartCoroutine(IRequestPhoneRegister(account, pwd, code));
    }

    void _reconnectEnterCallback(JsonObject msg)
    {
        // SUCCESS and DisConnected both count as a successful reconnect. Only Repetition_login
        // changes the status on failure; the other failures just show a pop and leave the status
        // at Reconnecting.
        reconnectEntry reconnectData = new reconnectEntry(msg);
        switch (reconnectData.result)
        {
            case LoginResult.SUCCESS:
            case LoginResult.DisConnected:
                TimeDebug.Log("重连成功，时间：{0}");
                // While playing, the client re-enters a room with roomID -1 and passes the reply,
                // together with GameMgr's current RoomId, to RequestEnterRoomBack. This branch
                // does not change GameStatus.
                if (Singleton<GameMgr>.Instance().IsPlaying)
                {
                    JsonF json = new JsonF();
                    json["roomID"] = -1;
                    Net.Instance().Request(RequestPro.entryRoom, json, (res) =>
                    {
                        NetMgr.Instance().RequestEnterRoomBack(res, Singleton<GameMgr>.Instance().RoomId);
                    }, true, true, string.Empty, null, 60);
                }
                else
                {
                    // Outside play, the status becomes Reconnected with a net tip. If the fishing
                    // scene is still loaded, the room is quit with Room_Max.
                    ChangeGameStatus(global::GameStatus.GameStatus_Reconnected);
                    if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.FISHING)
                    {
                        Singleton<GameMgr>.Instance().QuitRoom(FrameWork.GameType.Room_Max);
                    }
                }
                break;
            case LoginResult.Repetition_login:
                ChangeGameStatus(global::GameStatus.GameStatus_ReconnectFailed);
                break;
            case LoginResult.MisMatch:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Account_Pwd_NoMatch");
                break;
            case LoginResult.NoAccount:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Not_Register");
                break;
            case LoginResult.WhiteList:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Server_Maintenance");
                break;
            case LoginResult.BlackList:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_WhiteList_Account");
                break;
            default:
                // The second argument, "0010", is handed to the pop as a code for the failure
                // text.
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Fail", "0010");
                break;
        }
    }

    void _requestConnectorEnterCallBack(JsonObject msg)
    {
        TimeDebug.Log("requestEntry回调，时间：{0}");
        // An empty reply cannot be parsed. LogInFail shows a one-button pop with code "0001", and
        // the status returns to AccountUnLogin only when that button is pressed.
        if (msg.Count <= 0)
        {
            LogInFail("0001");
            return;
        }
        requsetEntry entryData = new requsetEntry(msg);
        // When AnalysisDone is false, the switch is skipped and the method drops straight to the
        // AccountUnLogin reset, with no pop.
        if (entryData.AnalysisDone)
        {
            // The server's result code is uploaded for every parsed reply, before the code is
            // acted on.
            MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.LoginInfo, "游戏服务器返回码:" + entryData.result.ToString());
            switch (entryData.result)
            {
                case LoginResult.SUCCESS:
                case LoginResult.DisConnected:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Success");
                    // Success hands off to loginSuccToLoadResource and returns, the only way to
                    // skip the reset at the end. The DisConnected case also takes this path.
                    StartCoroutine(loginSuccToLoadResource(entryData));
                    return;
                case LoginResult.Repetition_login:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Repeat_Login");
                    break;
                case LoginResult.MisMatch:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Account_Pwd_NoMatch");
                    break;
                case LoginResult.NoAccount:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Not_Register");
                    break;
                case LoginResult.WhiteList:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Server_Maintenance");
                    break;
                case LoginResult.BlackList:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_WhiteList_Account");
                    break;
                case LoginResult.AccountFrozen:
                    // A frozen account opens the UID restore panel instead of a pop. It still
                    // falls through to the AccountUnLogin reset below.
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIRESTOREUIDPANEL);
                    break;
                case LoginResult.AccountDelete:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("账号已删除");
                    break;
                default:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Fail", "0008");
                    break;
            }
        }
        // Reached by every non-success case and by unparsed replies. Inside the login scene, this
        // reset reopens the login view through the GameStatus setter.
        GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
    }

    /// <summary>
    /// Waits one second and loads resources. In the load callback it sets AccountLogined, builds
    /// player info and bag from the entry reply, and fires the first data requests. The scene load
    /// runs only once both the authentication callback and the equipment list callback have run.
    /// </summary>
    public IEnumerator loginSuccToLoadResource(requsetEntry js)
    {
        yield return new WaitForSeconds(1f);
        MonoSingleton<ResourceMgr>.Instance().LoadResource(() =>
        {
            TimeDebug.Log("资源加载完毕，开始加载和解析服务器数据，时间：{0}");
            GameStatus = global::GameStatus.GameStatus_AccountLogined;
            Singleton<ServerSwitch>.Instance().Init();
            Singleton<MissionMgr>.Instance().GetMissionList(m_uid, null);
            NetMgr.Instance().OnInitPlayerInfo(js.playerInfo);
            NetMgr.Instance().OnInitBag(js.bagInfo);
            MonoSingleton<RechargeCommonApi>.Instance().Reset();
            Singleton<EmailMgr>.Instance().RequestEmailData();
            Singleton<RageSkillMgr>.Instance().GetSkillInfo(null);
            Singleton<UITommorrowMgr>.Instance().GetData(null);
            Singleton<MainHallTabInfoMgr>.Instance().GetTabInfo();
            Singleton<LotteryMgr>.Instance().ReGetLotteryState();
            Singleton<FriendRecruitmentMgr>.Instance().RequestConfig();
            Singleton<ActivityGiftMgr>.Instance().RequestFiveYuanBillInfos(null);
            Singleton<ActivityGiftMgr>.Instance().RequestGetSmallGiftInfos(null);
            // Guild self info is requested only when GuildMgr's show condition holds.
            if (Singleton<GuildMgr>.Instance().CheckShowCondition())
            {
                Singleton<GuildMgr>.Instance().GetSelfInfo(null);
            }
            Singleton<AccountMgr>.Instance().GetAutehnAction(() =>
            {
                Singleton<Equipments>.Instance().GetEquipmengList(() =>
                {
                    TimeDebug.Log("准备进入游戏，时间：{0}");
                    // SUCCESS and DisConnected load the scene and Repetition_login reopens the
                    // login view. Any other result loads nothing.
                    switch (js.result)
                    {
                        case LoginResult.SUCCESS:
                        case LoginResult.DisConnected:
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Load_Scene, null);
                            break;
                        case LoginResult.Repetition_login:
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Popup_Login_View, null);
                            break;
                    }
                    // A positive maintainTime starts the maintenance countdown. Zero or a negative
                    // value leaves the timer untouched.
                    if (js.maintainTime > 0)
                    {
                        Singleton<PaoMaDengInfo>.Instance().mainTainTimer.Init(js.maintainTime);
                    }
                });
            });
        });
    }

    void BeforeLogin()
    {
        // Shows the TEXT_INLOGINING waiting overlay with a callback that opens a one-button pop.
        // Pressing that button resets the status to AccountUnLogin. Every caller clears the
        // overlay with a bare UINotify_Waitting once its WWW yields.
        Utils.Notify(UIGameMsgType.UINotify_Waitting, new WaitingObj("TEXT_INLOGINING", 13.5f, 1.5f, "TEXT_INLOGINING", () =>
        {
            PopObj obj = new PopObj();
            obj.Type = PopType.Button1PopView;
            obj.TextKey = "TEXT_TOO_LONG_IN_LONGIN_REGISTER";
            obj.CallBack = (o) =>
            {
                MonoSingleton<Main>.Instance().GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(obj);
        }));
    }

    void OnApplicationPause(bool isPause)
    {
        // Stored first so IsPause already holds the new state when listeners get the notify at the
        // end.
        m_isPause = isPause;
        if (m_isPause)
        {
            // Restarting from 0 means each background stay is measured separately.
            m_time = 0;
            NGUIDebug.Log("Front To BackGround " + isPause);
            // Creates PAUSECLOCK with 3600, and each tick adds 1 to m_time through
            // Loom.CallInBackground. After a stay measured at 25 while playing, the resume branch
            // disables the fish pool; after 5 it does not.
            Clock.CreateClock(EN_CLOCK_TYPE.PAUSECLOCK, 3600, null, null, (sender, e) =>
            {
                Loom.CallInBackground(() =>
                {
                    m_time++;
                });
            }, false);
            MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.BackGroud, "切到后台");
        }
        else
        {
            NGUIDebug.Log("BackGround To FrountGroud " + isPause + " PauseTime = " + m_time);
            if (Singleton<GameMgr>.Instance().IsPlaying && m_time >= 20)
            {
                FishPoolMngr.Instance().OnDisable();
            }
            // Stopped on resume so ticks no longer add to m_time while the app is in front.
            Clock.StopClock(EN_CLOCK_TYPE.PAUSECLOCK);
            MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.BackGroud, "切回游戏 切回时间：" + m_time);
        }
        // Sent for both directions, carrying the pause flag.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.NotifyUI_Switch_BackFront, m_isPause);
    }

    void _serverDisConnected(JsonObject msg)
    {
        NGUIDebug.Log("失去连接;" + GameStatus);
        // Reconnect is requested whatever the current status, and this handler does not change
        // GameStatus itself.
        Net.Instance().Reconnect();
        if (Singleton<GameMgr>.Instance().IsPlaying)
        {
            EffectMngr.Instance().OnDisconnected();
        }
    }

    public void ChangeGameStatus(GameStatus status)
    {
        // Use this instead of the plain setter when the UI should show a network tip for the new
        // status.
        GameStatus = status;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Net_Tip, status);
    }

    #region 登录 注册 绑定手机
    IEnumerator IRequestLogin(string account, string pwd, bool isQuickLogin)
    {
        // Posts the encrypted UN/PW payload with GT=1 to the Newlogin endpoint. It also adds
        // clinetVersion, a field the register requests do not send.
        string url = FrameWork.Define.LOGIN_URL + "/Newlogin";
        NGUIDebug.Log("LoginURL:" + url);
        Debuger.Log(string.Format("LongInInfomation:<color=red>Account : {0}</color>", account));
        JsonF date = new JsonF();
        date.Add("UN", account);
        date.Add("PW", pwd);
        date.Add("GT", 1);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        Debuger.Log("encodeDate = " + encodeDate);
        WWWForm form = new WWWForm();
		form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("clinetVersion", FrameWork.Define.VERSION);

        Debuger.Log("time = " + time);
        Debuger.Log("data = " + encodeDate);
        Debuger.Log("sign = " + md5Sign);
        Debuger.Log("clinetVersion = " + FrameWork.Define.VERSION);
        Debuger.Log("url = " + url);
        WWW getData = new WWW(url, form);

        // The overlay is shown only after the request object exists, and it is cleared again as
        // soon as the reply arrives.
        BeforeLogin();
        TimeDebug.Log("登录认证开始,时间：{0}");
        yield return getData;
        TimeDebug.Log("登录认证完成,时间：{0}");

        Utils.Notify(UIGameMsgType.UINotify_Waitting);

        // A transport error shows Connect_Exception and resets the status. The login result is
        // never parsed in that case.
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            // The result read with a default of -1 is only logged. LoginResultData does its own
            // parsing before RequestDirectLogin acts on it.
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("LogIn result:" + Utils.GetInt(resultData, "result", -1));
            Debuger.Log("LogIn result:" + Utils.GetInt(resultData, "result", -1));
            LoginResultData loginResultData = new LoginResultData(resultData);
            RequestDirectLogin(loginResultData, isQuickLogin);
        }
    }


    /// <summary>
    /// 登录结果处理
    /// </summary>
    /// <param name="loginResultData"></param>
    /// <param name="isQuickLogin"></param>
    public void RequestDirectLogin(LoginResultData loginResultData, bool isQuickLogin)
    {
        // Result 0, or 10 with IsWhiteList, counts as success. Other codes: -1 is a repeat login,
        // 1 is fail "0009", 2 is a password mismatch, 3 is no account, 10 without whitelist shows
        // the maintenance board, and 100 is the device limit. Any other code shows "未知错误".
        if (loginResultData.Result == 0 || (loginResultData.Result == 10 && loginResultData.IsWhiteList))
        {
            m_uid = loginResultData.Uid;
            m_token = loginResultData.Token;
            // Reset together with the new token so the next connector entry sends times=1.
            m_connectTimes = 1;
            // A usable gate needs a non-empty IP and a port above 0. Otherwise the login fails
            // with "0011", although uid and token have already been overwritten.
            if (!string.IsNullOrEmpty(loginResultData.GateIp) && loginResultData.GatePort > 0)
            {
                if (loginResultData.Result == 10 && loginResultData.IsWhiteList)
                {
                    isWhiteList = true;
                }
                isEverBindPhone = loginResultData.EverbindPhone;
                // Sets GateConnecting and connects. The ON_CONNECTED handler registered in
                // OnCTSLogin then carries on with the gate entry request.
                _connectToGateServer(loginResultData.GateIp, loginResultData.GatePort);
                Debuger.Log("建立socket连接gate服务器;");
                // AccountMgr receives the credentials kept by OnCTSLogin, along with the account
                // type, bound phone and quick-login flag from the result.
                Singleton<AccountMgr>.Instance().AddAccount(m_acount, m_PassWord, loginResultData.AccountType, loginResultData.BindPhone, isQuickLogin);

                if (MonoSingleton<SDKManager>.Instance().IsMonitor())
                {
                    JsonF loginJson = new JsonF();
                    loginJson.Add("account", m_acount);
                    loginJson.Add("uid", m_uid);
                    MonoSingleton<SDKManager>.Instance().OnLogin(loginJson.ToString());
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Fail", "0011");
                GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            }
        }
        else if (loginResultData.Result == -1)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Repeat_Login");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else if (loginResultData.Result == 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Fail", "0009");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else if (loginResultData.Result == 2)
        {
            // For a quick login, result 2 or 3 clears the stored quick-login info and calls
            // OnQuickLogin again. The status stays AccountLogining until that flow ends.
            if (isQuickLogin)
            {
                Singleton<AccountMgr>.Instance().ClearQuickLoginInfo();
                MonoSingleton<Main>.Instance().OnQuickLogin();
            }
            else
            {
                GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Account_Pwd_NoMatch");
            }
        }
        else if (loginResultData.Result == 3)
        {
            // Handled the same way as result 2 for quick logins, but a normal login shows
            // Tip_No_Account instead of the mismatch text.
            if (isQuickLogin)
            {
                Singleton<AccountMgr>.Instance().ClearQuickLoginInfo();
                MonoSingleton<Main>.Instance().OnQuickLogin();
            }
            else
            {
                GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_No_Account");
                Debuger.Log("Tip_No_Account");
            }

        }
        else if (loginResultData.Result == 10)//服务器维护提示弹窗到停服倒计时时间点
        {
            Debug.Log("<color=yellow>白名单测试：服务器维护，白名单状态已开启</color>");
            // Result 10 without whitelist shows the board with the maintenance type, times and
            // text. The board's callback and a 180-second Invoke both call OnQuickLogin, including
            // after a normal login.
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            UIBulletinBoardView board = (MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBULLETINBOARD)).GetComponent<UIBulletinBoardView>();
            board.IntiView(loginResultData.MaintenanceType, loginResultData.StartTime, loginResultData.EndTime, loginResultData.PromotContent, (o) =>
            {
                OnQuickLogin();
            });
            // Cancelling first keeps at most one pending 180-second retry when this result arrives
            // more than once.
            if (IsInvoking("OnQuickLogin")) CancelInvoke("OnQuickLogin");
            Invoke("OnQuickLogin", 180);
        }
        //设备，账号绑定和点登录次数达到上限
        else if (loginResultData.Result == 100)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_DeviceLimit");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Login_Fail", "未知错误");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
    } 

    internal void LogInFail(params string[] code)
    {
        // The codes become the pop's args for Tip_Login_Fail. The status only returns to
        // AccountUnLogin when the button is pressed, so until then it keeps its current value.
        PopObj obj = new PopObj
        {
            Type = PopType.Button1PopView,
            TextKey = "Tip_Login_Fail",
            CallBack = (o) =>
            {
                GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
            },
            args = code
        };

        Singleton<UIPopsMgr>.Instance().CreatePop(obj);
    }
    IEnumerator IRequestQuickLogin()
    {
        // The device id goes through Encry_MD5 and is used both as the encrypted UN and as the
        // plain deviceID field. That same hashed value becomes the account for the login that
        // follows.
        string deviceId = Singleton<SecurityUtils>.Instance().Encry_MD5(MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        string url = FrameWork.Define.LOGIN_URL + "/quickLogin";
        JsonF date = new JsonF();
        date.Add("UN", deviceId);
        date.Add("GT", 1);
        date.Add("CH", MonoSingleton<SDKManager>.Instance().ChannelID);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("deviceID", deviceId);
        form.AddField("clinetVersion", FrameWork.Define.VERSION);

        WWW getData = new WWW(url, form);

        BeforeLogin();
        yield return getData;
        Utils.Notify(UIGameMsgType.UINotify_Waitting);

        // A transport error leads to LogInFail("0002"), which resets the status only when its
        // button is pressed.
        if (getData.error != null)
        {
            NGUIDebug.Log(getData.error+" url "+url +" form "+form);
            Debuger.Log(getData.error);
            LogInFail("0002");
        }
        else
        {
            JsonF json = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
            Debuger.Log("result >>>>>>>>>>> " + Utils.GetInt(json, "result", -1));
            // Result 100 shows the device-limit pop with a reset on its button. Any other non-zero
            // result gives LogInFail("0003"), and 0 continues to the login.
            int result = Convert.ToInt32(json["result"]);
            if (result == 100)
            {
                PopObj obj = new PopObj
                {
                    Type = PopType.Button1PopView,
                    TextKey = "Tip_Login_DeviceLimit",
                    CallBack = (o) =>
                    {
                        GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
                    }
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(obj);
            }
            else if (result != 0)
            {
                LogInFail("0003");
                Debuger.Log("快速登录不成功;");
            }
            else
            {
                // The server's "data" value, converted to a string, becomes the password for
                // OnCTSLogin below.
                string str5 = Convert.ToString(json["data"]);
                // The model report starts before the login request. SendModel ignores its own
                // reply.
                StartCoroutine(SendModel(deviceId));
                if (MonoSingleton<SDKManager>.Instance().IsMonitor())
                {
                    JsonF regJson = new JsonF();
                    regJson.Add("regType", "quick");
                    regJson.Add("account", deviceId);
                    MonoSingleton<SDKManager>.Instance().OnRegister(regJson.ToString());
                }
                OnCTSLogin(deviceId, str5, true);
            }
        }
    }
    IEnumerator ISendIMEI()
    {
        // Posts the raw device id, an empty uid, and channel id, server name and server id as
        // plain fields. The reply is not read.
        string url = "http://stats.example:18888/statistics/imei";
        WWWForm form = new WWWForm();
        form.AddField("imei", MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        form.AddField("uid", string.Empty);
        form.AddField("channelId", MonoSingleton<SDKManager>.Instance().ChannelID);
        form.AddField("channel", MonoSingleton<SDKManager>.Instance().GAME_SERVER_NAME);
        form.AddField("appname", MonoSingleton<SDKManager>.Instance().GAME_SERVER_ID);
        WWW getData = new WWW(url, form);
        yield return getData;
    }


    /// <summary>
    /// 普通注册
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pwd"></param>
    /// <returns></returns>
    IEnumerator IRequestNormalRegister(string account, string pwd)
    {
        // Encrypted payload holds UN, PW, GT=1 and CH, and the hashed device id goes as a plain
        // field. Result 0 logs in with the same credentials, and results 1, 2 and 100 show their
        // pops. Any other result shows nothing.
        string url = FrameWork.Define.LOGIN_URL + "/register";
        JsonF date = new JsonF();
        date.Add("UN", account);
        date.Add("PW", pwd);
        date.Add("GT", 1);
        date.Add("CH", MonoSingleton<SDKManager>.Instance().ChannelID);
        string deviceId = Singleton<SecurityUtils>.Instance().Encry_MD5(MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("deviceID", deviceId);

        // Logs the whole encoded form body as Base64.
        Debuger.Log(System.Convert.ToBase64String(form.data));
        WWW getData = new WWW(url, form);

        BeforeLogin();
        yield return getData;
        Utils.Notify(UIGameMsgType.UINotify_Waitting);
        if (getData.error != null)
        {
            Debuger.Log(getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
        }
        else
        {
            JsonF json = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
            int result = Convert.ToInt32(json["result"]);
            if (result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_REGISTER_VIC");
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UILOGINANDREGISTER);
                // Replaces the login/register UI with the load scene at progress 0 before the
                // login starts.
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0, null);
                MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.NormalLogin;
                if (MonoSingleton<SDKManager>.Instance().IsMonitor())
                {
                    JsonF regJson = new JsonF();
                    regJson.Add("regType", "normal");
                    regJson.Add("account", account);
                    MonoSingleton<SDKManager>.Instance().OnRegister(regJson.ToString());
                }
                // isQuickLogin is false, so a mismatch or missing account after registering shows
                // a pop instead of retrying quick login.
                OnCTSLogin(account, pwd, false);

                StartCoroutine(SendModel(account));
            }
            else if (result == 1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Register_Fail");
            }
            else if (result == 2)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Register_Repeat");
            }
            else if (result == 100)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("REGISTER_DEVICELIMIT");
            }
        }

    }
    IEnumerator IRequestPhoneRegister(string account, string pwd, string code)
    {
        // Same flow as IRequestNormalRegister, with the phone number as PH and the code as MC. On
        // success the phone number is the account passed to OnCTSLogin and SendModel.
        string url = FrameWork.Define.LOGIN_URL + "/mobilePhoneRegister";
        JsonF date = new JsonF();
        date.Add("PH", account);
        date.Add("MC", code);
        date.Add("PW", pwd);
        date.Add("GT", 1);
        date.Add("CH", MonoSingleton<SDKManager>.Instance().ChannelID);
        string deviceId = Singleton<SecurityUtils>.Instance().Encry_MD5(MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("deviceID", deviceId);

        WWW getData = new WWW(url, form);

        BeforeLogin();
        yield return getData;
        Utils.Notify(UIGameMsgType.UINotify_Waitting);
        if (getData.error != null)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
        }
        else
        {

            JsonF json = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
            int result = Convert.ToInt32(json["result"]);
            if (result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_REGISTER_VIC");
                // On success this destroys the phone variant of the login UI, not
                // UILOGINANDREGISTER.
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UILOGINANDREGISTERPHONE);
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0, null);
                MonoSingleton<SDKManager>.Instance().loginMode = LoginMode.NormalLogin;
                if (MonoSingleton<SDKManager>.Instance().IsMonitor())
                {
                    JsonF regJson = new JsonF();
                    regJson.Add("regType", "normal");
                    regJson.Add("account", account);
                    MonoSingleton<SDKManager>.Instance().OnRegister(regJson.ToString());
                }
                OnCTSLogin(account, pwd, false);
                StartCoroutine(SendModel(account));
            }
            else if (result == 1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Register_Fail");
            }
            else if (result == 2)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Register_Repeat");
            }
            else if (result == 100)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("REGISTER_DEVICELIMIT");
            }
        }
    }




    /*
     * 安全中心开发
     */
    #region 安全中心 
    /// <summary>
    /// 请求发送验证码 用于登录和apk请求
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="phoneNum"></param>
    /// <param name="type"></param>
    public void OnSendIdentifyCode(string uid, string phoneNum, byte type)
    {
        StartCoroutine(IRequestIdentifyCode(uid, phoneNum, type));
    }
    IEnumerator IRequestIdentifyCode(string uid, string phoneNum, byte type)
    {
        // Only uid and phone are encrypted, while codeType and gameName go as plain fields. Result
        // 0 confirms the code was sent and -1 shows a failure pop; other results show nothing.
        string url = FrameWork.Define.LOGIN_URL + "/smsService";
        JsonF date = new JsonF();
        date.Add("uid", uid);
        date.Add("phone", phoneNum);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("codeType", type);
        form.AddField("gameName", "捕鱼游戏");

        WWW getData = new WWW(url, form);

        yield return getData;
        // Clears the waiting overlay, although this coroutine never called BeforeLogin.
        Utils.Notify(UIGameMsgType.UINotify_Waitting);
        if (getData.error != null)
        {
            Debuger.Log(getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
        }
        else
        {
            JsonF json = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
            NGUIDebug.Log("getCode====" + json);
            // Debug and Alpha builds also show the raw reply JSON as the text of a one-button pop.
            if (FrameWork.Define.VERSION_TYPE == VersionType.Debug || FrameWork.Define.VERSION_TYPE == VersionType.Alpha)
            {
                Singleton<UIPopsMgr>.Instance().CreatePop(new PopObj
                {
                    Type = PopType.Button1PopView,
                    TextKey = json.ToString()
                });
            }
            int result = Convert.ToInt32(json["result"]);
            if (result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_07");
            }
            else if (result == -1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_08");
            }
        }

    }

    /// <summary>
    /// Public but an IEnumerator, so callers must run it with StartCoroutine. It posts the account
    /// and device model and ignores the reply.
    /// </summary>
    public IEnumerator SendModel(string account)
    {
        string url = FrameWork.Define.LOGIN_URL + "/model";
        JsonF date = new JsonF();
        date.Add("UN", account);
        date.Add("Model", MonoSingleton<SDKManager>.Instance().Model);
        string deviceId = Singleton<SecurityUtils>.Instance().Encry_MD5(MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("deviceID", deviceId);
        Debuger.Log(System.Convert.ToBase64String(form.data));
        WWW getData = new WWW(url, form);

        yield return getData;
    }
    /// <summary>
    /// 发送绑定手机账号请求
    /// </summary>
    /// <param name="bindType"></param>
    /// <param name="Account"></param>
    /// <param name="PassWord"></param>
    /// <param name="phoneNum"></param>
    /// <param name="messageCode"></param>
    /// <param name="action"></param>
    public void OnBindPhone(EN_BINDTYPE bindType, string Account, string PassWord, string phoneNum, string messageCode, Action<bool> action)
    {
        StartCoroutine(IBindPhone(bindType, Account, PassWord, phoneNum, messageCode, action));
    }
    IEnumerator IBindPhone(EN_BINDTYPE bindType, string Account, string PassWord, string phoneNum, string messageCode, Action<bool> action)
    {
        // uid, password and messageCode are encrypted. oldUsername (the last quick-login account),
        // username, phone, bindType as an int string and gameType=1 go as plain fields.
        string url = FrameWork.Define.LOGIN_URL + "/bindPhoneWithType";
        JsonF date = new JsonF();
        date.Add("uid", Singleton<GameMgr>.Instance().Self.Uid);
        date.Add("password", PassWord);
        date.Add("messageCode", messageCode);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("oldUsername", Singleton<AccountMgr>.Instance().LastQuickLoginAccount);

        form.AddField("username", Account);
        form.AddField("phone", phoneNum);
        form.AddField("time", time);
        form.AddField("data", encodeDate);
        form.AddField("sign", md5Sign);
        form.AddField("bindType", ((int)bindType).ToString());
        form.AddField("gameType", 1);

        WWW getData = new WWW(url, form);
        yield return getData;
        // A transport error also resets the status to AccountUnLogin, and inside the login scene
        // that reopens the login view.
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("result:" + resultData);
            int result = Convert.ToInt32(resultData["result"]);
            if (result == 0)
            {
                // True only when the reply has isNewPhone equal to 0. A missing key reads as -1
                // and gives false. A new phone sets isEverBindPhone, and the action receives the
                // flag either way.
                var isNewPhone = Utils.GetInt(resultData, "isNewPhone", -1) == 0;
                if (isNewPhone)
                {
                    MonoSingleton<Main>.Instance().isEverBindPhone = true;
                }
                if (action != null) action(isNewPhone);
            }
            else if (result == 1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_11");
            }
            else if (result == 2)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_12");
            }
            else if (result == 3)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_02");
            }
            else if (result == 4)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("BindingPhone02");
            }
            else if (result == 5)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_09");
            }
            else if (result == 6)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_13");
            }
            else if (result == 7)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_03");
            }
        }
    }

    /// <summary>
    /// 请求发送账号修改密码
    /// </summary>
    /// <param name="oldPassword"></param>
    /// <param name="newPassWord"></param>
    /// <param name="action"></param>
    public void AccountResetPassWord(string oldPassword, string newPassWord, Action action = null)
    {
        StartCoroutine(IAccountResetPassWord(oldPassword, newPassWord, action));
    }
    IEnumerator IAccountResetPassWord(string oldPassword, string newPassWord, Action action = null)
    {
        // uid, old password and new password are encrypted. Result 0 runs the optional action, and
        // any other result shows TEXT_SAFECENTERCODE_05.
        string url = FrameWork.Define.LOGIN_URL + "/accountResetPassword";
        JsonF date = new JsonF();
        date.Add("uid", Singleton<GameMgr>.Instance().Self.Uid);
        date.Add("oldPassword", oldPassword);
        date.Add("password", newPassWord);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("gameType", 1);
        form.AddField("data", encodeDate);
        form.AddField("time", time);
        form.AddField("sign", md5Sign);

        WWW getData = new WWW(url, form);

        yield return getData;
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("result:" + resultData);
            int result = Convert.ToInt32(resultData["result"]);
            if (result == 0)
            {
                if (action != null) action();
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_05");
            }
        }
    }

    /// <summary>
    /// 请求发送手机修改密码
    /// </summary>
    /// <param name="oldPassword"></param>
    /// <param name="newPassWord"></param>
    /// <param name="phone"></param>
    /// <param name="messageCode"></param>
    /// <param name="action"></param>
    public void PhoneResetPassWord(string oldPassword, string newPassWord, string phone, string messageCode, Action action)
    {
        StartCoroutine(IPhoneResetPassWord(oldPassword, newPassWord, phone, messageCode, action));
    }
    IEnumerator IPhoneResetPassWord(string oldPassword, string newPassWord, string phone, string messageCode, Action action)
    {
        // Only the passwords and the message code are encrypted here. uid and phone travel as
        // plain form fields, unlike IAccountResetPassWord.
        string url = FrameWork.Define.LOGIN_URL + "/phoneResetPassword";
        JsonF date = new JsonF();

        date.Add("oldPassword", oldPassword);
        date.Add("password", newPassWord);
        date.Add("messageCode", messageCode);
        // Logs the phone number under an "error:" label.
        NGUIDebug.Log("error:" + " " + phone);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("uid", Singleton<GameMgr>.Instance().Self.Uid);
        form.AddField("phone", phone);
        form.AddField("gameType", 1);
        form.AddField("data", encodeDate);
        form.AddField("time", time);
        form.AddField("sign", md5Sign);

        WWW getData = new WWW(url, form);

        yield return getData;
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("result:" + resultData);
            int result = Convert.ToInt32(resultData["result"]);
            // Results 5, 3, 7 and 8 map to _01, _02, _03 and _04, and every other non-zero result
            // maps to _05.
            if (result == 0)
            {
                if (action != null) action();
            }
            else if (result == 5)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_01");
            }
            else if (result == 3)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_02");
            }
            else if (result == 7)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_03");
            }
            else if (result == 8)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_04");
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_05");
            }
        }
    }

    /// <summary>
    /// 请求发送解绑手机账号请求
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="messageCode"></param>
    /// <param name="action"></param>
    public void UNBindPhone(string phone, string messageCode, Action action)
    {
        StartCoroutine(IUNBindPhone(phone, messageCode, action));
    }
    IEnumerator IUNBindPhone(string phone, string messageCode, Action action)
    {
        // Result 0 runs the action and every other result shows _06. isEverBindPhone is left as it
        // is.
        string url = FrameWork.Define.LOGIN_URL + "/unBindPhone";
        JsonF date = new JsonF();
        date.Add("uid", Singleton<GameMgr>.Instance().Self.Uid);
        date.Add("phone", phone);
        date.Add("messageCode", messageCode);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("gameType", 1);
        form.AddField("data", encodeDate);
        form.AddField("time", time);
        form.AddField("sign", md5Sign);

        WWW getData = new WWW(url, form);

        yield return getData;
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
            GameStatus = global::GameStatus.GameStatus_AccountUnLogin;
        }
        else
        {
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("result:" + resultData);
            int result = Convert.ToInt32(resultData["result"]);
            if (result == 0)
            {
                if (action != null) action();
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_06");
            }
        }
    }
    #endregion

    #region 连接服务器
    public void _connectToGateServer(string ip, int port)
    {
        // Must come before Connect: _serverConnected reads this status when the connection
        // completes in order to pick the gate step.
        GameStatus = global::GameStatus.GameStatus_GateConnecting;
        Net.Instance().Connect(ip, port);
    }
    #endregion 连接服务器

    #region 找回密码
    public void CheckPhone(string userName, Action<string> action)
    {
        StartCoroutine(ICheckPhone(userName, action));
    }
    IEnumerator ICheckPhone(string userName, Action<string> action)
    {
        // Does not touch the status or the waiting overlay. The action gets info.phone from the
        // reply, or an empty string when that key is absent, and is not called after a transport
        // error.
        string url = FrameWork.Define.LOGIN_URL + "/checkPhone";
        JsonF data = new JsonF();
        data.Add("username", userName);
        string encodeData = Singleton<SecurityUtils>.Instance().Encry_RSA(data.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeData);
        WWWForm form = new WWWForm();
        form.AddField("gameType", 1);
        form.AddField("data", encodeData);
        form.AddField("time", time);
        form.AddField("sign", md5Sign);

        WWW getData = new WWW(url, form);
        yield return getData;
        if (getData.error != null) // 错误
        {
            NGUIDebug.Log("error:" + getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
        }
        else
        {
            JsonF resultData = SimpleJson.SimpleJson.DeserializeObject<JsonF>(getData.text);
            NGUIDebug.Log("result:" + resultData);
            if (action != null) action(Utils.GetString(Utils.GetJson(resultData, "info"), "phone", string.Empty));
        }
    }

    /// <summary>
    /// 请求发送验证码 用于登录和apk请求
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="type"></param>
    public void SmsServiceNew(string userName, byte type)
    {
        StartCoroutine(ISmsServiceNew(userName, type));
    }
    IEnumerator ISmsServiceNew(string userName, byte type)
    {
        // Same request shape as IRequestIdentifyCode, but keyed by username only, with no uid or
        // phone.
        string url = FrameWork.Define.LOGIN_URL + "/smsServiceNew";
        JsonF data = new JsonF();
        data.Add("username", userName);
        string encodeData = Singleton<SecurityUtils>.Instance().Encry_RSA(data.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeData);
        WWWForm form = new WWWForm();
        form.AddField("time", time);
        form.AddField("data", encodeData);
        form.AddField("sign", md5Sign);
        form.AddField("codeType", type);
        form.AddField("gameName", "捕鱼游戏");

        WWW getData = new WWW(url, form);

        yield return getData;
        Utils.Notify(UIGameMsgType.UINotify_Waitting);
        if (getData.error != null)
        {
            Debuger.Log(getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Connect_Exception");
        }
        else
        {
            JsonF res = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
            NGUIDebug.Log("smsServiceNew return=>" + res);
            if (FrameWork.Define.VERSION_TYPE == VersionType.Debug || FrameWork.Define.VERSION_TYPE == VersionType.Alpha)
            {
                Singleton<UIPopsMgr>.Instance().CreatePop(new PopObj
                {
                    Type = PopType.Button1PopView,
                    TextKey = res.ToString()
                });
            }
            // Read with a default of -1, so a reply with no result shows the _08 failure pop, just
            // like an explicit -1.
            int result = Utils.GetInt(res, "result", -1);
            if (result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_07");
            }
            else if (result == -1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_08");
            }
        }

    }




    /// <summary>
    /// 账号找回密码
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="password"></param>
    /// <param name="messageCode"></param>
    /// <param name="action"></param>
    public void ForgetPassword(string userName, string password, string messageCode, Action action)
    {
        StartCoroutine(IForgetPassword(userName, password, messageCode, action));
    }
    IEnumerator IForgetPassword(string userName, string password, string messageCode, Action action)
    {
        // Encrypts username, new password and message code and sends gameType=1.
        string url = FrameWork.Define.LOGIN_URL + "/forgetPassword";
        JsonF date = new JsonF();
        date.Add("username", userName);
        date.Add("password", password);
        date.Add("messageCode", messageCode);
        string encodeDate = Singleton<SecurityUtils>.Instance().Encry_RSA(date.ToString());
        string time = Clock.TIMERequestId;
        string md5Sign = Singleton<SecurityUtils>.Instance().Encry_MD5(time + encodeDate);
        WWWForm form = new WWWForm();
        form.AddField("gameType", 1);
        form.AddField("data", encodeDate);
        form.AddField("time", time);
        form.AddField("sign", md5Sign);

        WWW getData = new WWW(url, form);

        yield return getData;
        // The reply text is parsed without checking getData.error. A result absent from it reads
        // as -1 and falls to the default TEXT_SAFECENTERCODE_10 pop.
        JsonF obj = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonF;
        NGUIDebug.Log("forgetPassword return=>" + obj);
        int result = Utils.GetInt(obj, "result", -1);
        switch (result)
        {
            case 0:
                if (action != null) action();
                break;
            case 3:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_02");
                break;
            case 5:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_09");
                break;
            case 7:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_03");
                break;
            default:
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_10");
                break;
        }

    }
    #endregion
    #endregion

    public string DisposeLoginInfo(JsonF loginInfo)
    {
        // Returns the JSON text passed through Encry_RSA, the same transform every signed request
        // in this class applies to its payload.
        return Singleton<SecurityUtils>.Instance().Encry_RSA(loginInfo.ToString());

    }
}
