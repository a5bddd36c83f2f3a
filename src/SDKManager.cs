using System;
using System.Collections;
using System.Runtime.InteropServices;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class SDKManager : MonoSingleton<SDKManager>
{
	#region 以下是IOS新加

	/// <summary>
	/// ios must dll extern fun
	/// </summary>
	[DllImport("__Internal", EntryPoint = "IOSInit")]
    static extern void IOSInit();

	[DllImport("__Internal", EntryPoint = "GetPhoneModule")]
    extern static string GetPhoneModule();

	[DllImport("__Internal", EntryPoint = "WeChatPay")]
    extern static void WeChatPay(string s);

	[DllImport("__Internal", EntryPoint = "AliayPay")]
    extern static void AliayPay(string s);

	[DllImport("__Internal", EntryPoint = "IOSExit")]
    extern static void IOSExit();

	#endregion

	/// <summary>
	/// LOGIN_PAY Flag
	/// </summary>
	bool hasLoginInSDK = false;

	public string userId;

	public string uniqueId;

	public string token;

	/// <summary>
	/// Login verified paramter if  Login Pay has same channel
	/// </summary>
	SimpleJson.JsonObject extraInfo3rd = new SimpleJson.JsonObject ();

	public SDKInitStatus initStatus;

	public LoginMode loginMode;

	/// <summary>
	/// Quit game on cancel verified.发服务器协议后 才退出游戏
	/// </summary>
	public bool isQuitGameOnCancelVerified;
	public bool IsQA149 = false;

	public int age = 18;

	#region attribute
    public bool IsTest { get; private set; }
	public bool IsQA { get; private set; }
    int _ChannelID = -1;
    public int ChannelID { 
		get { 
			if (_ChannelID < 0) {
				_ChannelID = GetChannelID();
			}
            return _ChannelID; 
		} 
		set { 
			_ChannelID = value; 
			IsTest = (_ChannelID == 1 || _ChannelID ==2);
			IsQA = (_ChannelID == 0);
		}
	}
	public string GAME_NAME { 
		get { 
			string def = Singleton<DefineReader>.Instance ()["Define", "AppName"].ToString ();
			if (IsTest || IsQA) {
				return def;
			}
			return GetAndroid<string> ("getAppName", def); 
		}
	}

	public string GAME_TD_ID { 
		get { 
			if (IsTest) {
				return "YOUR_TALKINGDATA_TEST_APP_ID";
			}
			if (IsQA) {
				return "YOUR_TALKINGDATA_APP_ID";
			}
			return GetMetaData<string> ("WM_GAME_TD_ID", "YOUR_TALKINGDATA_APP_ID"); 
		}
	}
	public string GAME_TD_NAME { 
		get { 
			string TD_NAME = GetMetaData<string> ("WM_GAME_TD_NAME", string.Empty);
			if (string.IsNullOrEmpty (TD_NAME)) {
				return GAME_CDN_URL;
			}
			return TD_NAME;
		}
	}

	public string GAME_CDN_URL { 
		get { 
			if (IsQA149) {
				return "test";
			}
			if (IsTest || IsQA) {
				return "Test";
			}
			return GetMetaData<string> ("WM_GAME_CDN_URL", "Test"); 
		}
	}

	public string GAME_SERVER_NAME { 
		get { 
			if (IsTest || IsQA) {
				return "Test";
			}
			return GetMetaData<string> ("WM_GAME_SERVER_NAME", "Test"); 
		}
	}

	public int GAME_SERVER_ID { 
		get { 
			if (IsTest) {
				return 1001;
			}
			return GetMetaData<int> ("WM_GAME_SERVER_ID", 1001); 
		}
	}
	public string PACKAGE_VERSION_CODE { 
		get { 
			if (IsTest || IsQA) {
				return string.Empty;
			}
			return "_" + GetAndroid<int> ("getVersionCode", 1000).ToString (); 
		}
	}
	public bool GAME_HAS_SELF_ACCOUT { 
		get { 
			if (IsTest || IsQA) {
				return true;
			}
			return GetMetaData<bool> ("WM_GAME_HAS_SELF_ACCOUT", false); 
		}
	}

	public bool GAME_HAS_AUTHEN { 
		get { 
			if (IsTest || IsQA) {
				return true;
			}
			return GetMetaData<bool> ("WM_GAME_HAS_AUTHEN", false); 
		}
	}

	public int SDK_VERSION { 
		get { 
			return GetMetaData<int> ("WM_GAME_CHANNEL_SDK_ID", 0);
		}
	}

	public string GAME_LOGIN_URL { 
		get { 
			return GetMetaData<string> ("WM_GAME_LOGIN_URL", string.Empty); 
		}
	}
	public string GAME_LOGIN_PAY_URL { 
		get { 
			return GetMetaData<string> ("WM_GAME_LOGIN_PAY_URL", string.Empty); 
		}
	}
	public string GAME_ORDER_URL { 
		get { 
			return GetMetaData<string> ("WM_GAME_ORDER_URL", string.Empty); 
		}
	}
	public string GAME_CALLBACK_URL { 
		get { 
			return GetMetaData<string> ("WM_GAME_CALLBACK_URL", string.Empty); 
		}
	}
	public bool GAME_HAS_LOGIN { 
		get { 
			return GetMetaData<bool> ("WM_GAME_HAS_LOGIN", false); 
		}
	}
	public bool GAME_HAS_LOGOUT { 
		get { 
			return GetMetaData<bool> ("WM_GAME_HAS_LOGOUT", false); 
		}
	}
	public bool GAME_HAS_EXIT { 
		get { 
			return GetMetaData<bool> ("WM_GAME_HAS_EXIT", false); 
		}
	}
	public bool GAME_HAS_REPORT { 
		get { 
			return GetMetaData<bool> ("WM_GAME_HAS_REPORT", false); 
		}
	}

	public bool GAME_HAS_OWN_REPORT { 
		get { 
			return GetMetaData<bool> ("SDK_OPEN_REPORT", false); 
		}
	}

	public SDK_PLATFORM GAME_SDK_PLATFORM { 
		get { 
			return (SDK_PLATFORM)GetMetaData<int> ("WM_GAME_SDK_PLATFORM", 0); 
		}
	}
	public SDK_PAY_TYPE GAME_SDK_PAY_TYPE { 
		get { 
			return (SDK_PAY_TYPE)GetMetaData<int> ("WM_GAME_SDK_PAY_TYPE", 0); 
		}
	}

	public SDK_QUICKLOGIN_TYPE GAME_SDK_QUICKLOGIN_TYPE { 
		get { 
			return (SDK_QUICKLOGIN_TYPE)GetMetaData<int> ("WM_GAME_SDK_QUICKLOGIN_TYPE", 0); 
		}
	}
	public int GAME_APP_ID { 
		get { 
			return GetMetaData<int> ("WM_GAME_APP_ID", 100044); 
		}
	}
	public string SDK_WX_APP_ID { 
		get { 
			return GetMetaData<string> ("SDK_WX_APP_ID",Singleton<DefineReader>.Instance()["Define","IosWeiXinAppId"].ToString()); 
		}
	}
	public bool NEED_PAY_VERIFIED { 
		get { 
            return GetMetaData<bool>("WM_NEED_PAY_VERIFIED", true);
		}
	}
	#endregion
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        ChannelID = GetChannelID();
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(new Action(OnLogout));
    }

    int GetChannelID()
    {
        return GetMetaData<int>("WM_GAME_CHANNEL_ID", Utils.TryParseInt(Singleton<DefineReader>.Instance()["Define", "ChannelID"]));
    }

    public ReturnType GetMetaData<ReturnType>(string key, ReturnType def = default(ReturnType))
    {
        ReturnType returnValue = def;
        Type t = typeof(ReturnType);
        returnValue = GetAndroid<ReturnType>("getMetaData", def, key, def);
        return returnValue;
    }

    void Start()
    {
        if (IsTest == false && IsQA == false)
        {
            if (initStatus == SDKInitStatus.None)
            {
                InitSdk();
            }
        }
    }

    #region  init

    public void InitSdk()
    {
        initStatus = SDKInitStatus.HaveInHand;
        CallAndroid("doInit");
    }

    public void InitResult(string _res)
    {
        NGUIDebug.Log("InitResult:" + _res);
        SimpleJson.JsonObject jobject = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(_res);

        SDKResult code = (SDKResult)Utils.GetInt(jobject, "code", 1);

        if (code == SDKResult.SUCCESS)
        {
            initStatus = SDKInitStatus.Success;
        }
        else
        {
            if (Utils.GetInt(jobject, "uniqueCode", 1) == 9999)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("SDK初始化失败，您的网络异常，请稍后再试", new string[0]);
            }
            else if (Utils.GetInt(jobject, "uniqueCode", 1) == 2500)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("SDK初始化失败，应用未发布", new string[0]);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("SDK初始化失败", new string[0]);
            }
            initStatus = SDKInitStatus.Failure;
        }
    }
    #endregion

    #region  userinfo


    public SimpleJson.JsonObject GetAutionInfo
    {
        get
        {
            return null;
        }
    }
    public string MacAddress
    {
        get { return GetAndroid<string>("getMacAddress", string.Empty); }
    }

    public string Manufacturer
    {
        get { return GetAndroid<string>("getManufacturer", string.Empty); }
    }

    public string Model
    {
        get { return GetAndroid<string>("getModel", string.Empty); }
    }

    public string IMEI
    {
        get { return GetAndroid<string>("getIMEI"); }
    }
    #endregion

    #region  login

    public void Login()
    {
        if (GAME_HAS_LOGIN)
        {
            StartCoroutine(CheckSDKInit());
        }
    }

    IEnumerator CheckSDKInit()
    {

        int time = 0;
        while (initStatus == SDKInitStatus.HaveInHand && time < 10)
        {
            time++;
            yield return new WaitForSeconds(1);
        }

        switch (initStatus)
        {
            case SDKInitStatus.None:
            case SDKInitStatus.Failure:
                InitSdk();
                SDKReportErrors("SDK正在重新初始化,请稍后尝试登录");
                break;
            case SDKInitStatus.Success:
                DoLogin();
                break;
        }
    }

    private void DoLogin()
    {
        CallAndroid("doLogin");
    }

    public void LoginResult(string _res)
    {
        NGUIDebug.Log("LongInResult:" + _res);
        SimpleJson.JsonObject jobject = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(_res);
        SDKResult code = (SDKResult)Utils.GetInt(jobject, "code", 1);
        MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.LoginInfo, "SDK登录返回码:" + code.ToString());

        if (code == SDKResult.SUCCESS)
        {
            if (loginMode == LoginMode.SDKTestLogin && GAME_HAS_LOGIN && GAME_SDK_PAY_TYPE == SDK_PAY_TYPE.clientCheck)
            {
                hasLoginInSDK = true;
                if (mGt == null)
                {
                    return;
                }
                if (jobject.ContainsKey("extraInfo"))
                {
                    extraInfo3rd = Utils.GetJson(jobject, "extraInfo");
                }
                StartCoroutine(Buy_Register(mGt, mPayType));
                mGt = null;
            }
            else
            {
                userId = Utils.GetString(jobject, "userId", string.Empty);
                uniqueId = Utils.GetString(jobject, "uniqueId", string.Empty);
                token = Utils.GetString(jobject, "token", string.Empty);
                SimpleJson.JsonObject checkInfo = Utils.GetJson(jobject, "extraInfo");
                checkInfo["appname"] = MonoSingleton<SDKManager>.Instance().GAME_SERVER_ID;
                SimpleJson.JsonObject loginInfo = new SimpleJson.JsonObject();

                loginInfo["userId"] = userId;
                loginInfo["channelId"] = ChannelID;
                loginInfo["appname"] = MonoSingleton<SDKManager>.Instance().GAME_SERVER_ID;
				if (jobject.ContainsKey("extraInfo")){
					extraInfo3rd = Utils.GetJson (jobject, "extraInfo");
				}

                if (loginMode == LoginMode.SDKLogin
                    && Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.LOGIN)
                {
                    MonoSingleton<Main>.Instance().OnThirdSkdLogin(() =>
                    {
                        StartCoroutine(IESdkLogin(checkInfo, loginInfo));
                    });
                }
                else if (GAME_SDK_PAY_TYPE == SDK_PAY_TYPE.serverCheck)
                {
                    StartCoroutine(IESdkLoginPay(checkInfo, loginInfo));
                }
            }
        }
        else
        {
            hasLoginInSDK = false;
            mGt = null;
            if (loginMode == LoginMode.SDKLogin
                && Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.LOGIN)
            {
                MonoSingleton<Main>.Instance().GameStatus = GameStatus.GameStatus_AccountUnLogin;
            }
        }

    }

    public IEnumerator IESdkLoginPay(SimpleJson.JsonObject checkInfo, SimpleJson.JsonObject loginInfo)
    {
        NGUIDebug.Log("longinInfo:" + loginInfo.ToString());
        NGUIDebug.Log("extraInfo:" + checkInfo.ToString());

        if (mGt == null)
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("gameType", "1");
        form.AddField("deviceID", MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);

        form.AddField("checkInfo", checkInfo.ToString());
        form.AddField("loginInfo", MonoSingleton<Main>.Instance().DisposeLoginInfo(loginInfo));

        NGUIDebug.Log(Define.LOGIN_URL + GAME_LOGIN_PAY_URL);

        WWW www = new WWW(Define.LOGIN_URL + GAME_LOGIN_PAY_URL, form);
        yield return www;
        if (www.error != null)
        {
            NGUIDebug.Log("登录支付验证错误返回:" + www.error);
        }
        else
        {
            NGUIDebug.Log("登录支付验证返回:" + www.text);
            SimpleJson.JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(www.text);

            int code = Utils.GetInt(obj, "code", -1);
            switch (code)
            {
                case 0:
                    hasLoginInSDK = true;
                    if (obj.ContainsKey("extra"))
                    {
                        extraInfo3rd = Utils.GetJson(obj, "extra");
                        userId = Utils.GetString(extraInfo3rd, "userId", string.Empty);
                    }
                    if (mGt == null)
                    {
                        yield break;
                    }
                    StartCoroutine(Buy_Register(mGt, mPayType));
                    mGt = null;
                    break;
            }
        }
    }

    public IEnumerator IESdkLogin(SimpleJson.JsonObject checkInfo, SimpleJson.JsonObject loginInfo)
    {
        NGUIDebug.Log("longinInfo:" + loginInfo.ToString());
        NGUIDebug.Log("extraInfo:" + checkInfo.ToString());
        WWWForm form = new WWWForm();

        form.AddField("gameType", "1");
        form.AddField("deviceID", MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        form.AddField("checkInfo", checkInfo.ToString());
        form.AddField("loginInfo", MonoSingleton<Main>.Instance().DisposeLoginInfo(loginInfo));
        form.AddField("version", Define.VERSION);
        form.AddField("sdkVersion", SDK_VERSION);
        NGUIDebug.Log("sdkVersion:" + SDK_VERSION + " version:" + Define.VERSION);
        NGUIDebug.Log(Define.LOGIN_URL + GAME_LOGIN_URL);
        WWW www = new WWW(Define.LOGIN_URL + GAME_LOGIN_URL, form);
        yield return www;
        if (www.error != null)
        {
            NGUIDebug.Log("登录验证错误:" + www.error);
            SDKReportErrors("SDK登录验证请求错误");
        }
        else
        {
            NGUIDebug.Log("登录验证返回:" + www.text);
            SimpleJson.JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(www.text);

            int code = Utils.GetInt(obj, "code", -1);
            hasLoginInSDK = code == 0;
            switch (code)
            {
                case 0:
                    if (obj.ContainsKey("extra"))
                    {
                        extraInfo3rd = Utils.GetJson(obj, "extra");
                        userId = Utils.GetString(extraInfo3rd, "userId", string.Empty);
                        MonoSingleton<Main>.Instance().Acount = userId;
                    }
                    MonoSingleton<Main>.Instance().RequestDirectLogin(new LoginResultData(obj), false);
                    break;
                case 100:
                    SDKReportErrors("Tip_Login_DeviceLimit");
                    break;
                default:
                    SDKReportErrors("SDK登录验证失败");
                    break;
            }
        }

    }


    void SDKReportErrors(string errorMsg)
    {
        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.LOGIN)
        {
            MonoSingleton<Main>.Instance().GameStatus = GameStatus.GameStatus_AccountUnLogin;
        }
        Singleton<UIPopsMgr>.Instance().CreateNormalPop(errorMsg);
        MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.LoginInfo, errorMsg);
    }

    public void GetVerifiedInfo(Action actionAthenClose)
    {
        if (!Singleton<VersionSwitch>.Instance().OpenAntiIndulgence)
        {
            Singleton<AntiIndulgenceMgr>.Instance().NotifyServeAge();
            if (actionAthenClose != null)
            {
                actionAthenClose();
            }
            return;
        }

        if (Singleton<VersionSwitch>.Instance().ShowCommonAntiIndulgence)
        {
            Singleton<AntiIndulgenceMgr>.Instance().GetCommonAntiIndulgence(actionAthenClose);
        }
        else
        {
            CallAndroid("doGetVerifiedInfo");
            if (actionAthenClose != null)
            {
                actionAthenClose();
            }
        }
    }

    public void GetVerifiedInfoResult(string _res)
    {
        NGUIDebug.Log("GetVerifiedInfoResult:" + _res);
        SimpleJson.JsonObject jobject = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(_res);

        SDK_GETVERIFIEDINFO_RESULT code = (SDK_GETVERIFIEDINFO_RESULT)Utils.GetInt(jobject, "code", 1);

        if (code == SDK_GETVERIFIEDINFO_RESULT.SUCCESS)
        {
            age = Utils.GetInt(jobject, "age", -1);
            Debuger.Log("SDK Identity Verified Success,Age=" + age);
        }
        else if (code == SDK_GETVERIFIEDINFO_RESULT.FAILTURE_AND_RESUME)
        {
            //取消验证 退出游戏
            if (isQuitGameOnCancelVerified)
            {
                Logout();
                isQuitGameOnCancelVerified = false;
                return;
            }
            age = -1;
            Debuger.Log("SDK Identity Verified Failture,FAILTURE_AND_RESUME");
        }
        else if (code == SDK_GETVERIFIEDINFO_RESULT.FAILTURE_AND_STOP)
        {
            Debuger.Log("SDK Identity Verified Failture,FAILTURE_AND_STOP");
        }

        Singleton<AntiIndulgenceMgr>.Instance().NotifyServeAge();
    }
    #endregion

    #region  logout
    public void Logout()
    {
        Report(SDKReportType.EXIT);
        if (GAME_HAS_LOGOUT)
        {
            CallAndroid("doLogout");
        }
        else
        {
            Singleton<GameMgr>.Instance().Logout();
        }
    }

    void OnLogout()
    {
        hasLoginInSDK = false;
    }

    public void LogoutResult(string _res)
    {
        NGUIDebug.Log("LogoutResult:" + _res);
        SimpleJson.JsonObject jobject = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(_res);

        SDKResult code = (SDKResult)(jobject.ContainsKey("code") ? Convert.ToInt32(jobject["code"]) : 1);
        if (code == SDKResult.SUCCESS)
        {
            Singleton<GameMgr>.Instance().Logout();
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("注销失败");
        }
    }
    #endregion

    #region pay

    GoodsTemplate mGt;
    string mPayType = string.Empty;

    public void Pay(GoodsTemplate gt, string payType = "")
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Waitting, new WaitingObj("TEXT_IS_CHARGING", 90f, 0f, string.Empty, null));
        if (GAME_HAS_LOGIN&& GAME_SDK_PAY_TYPE != SDK_PAY_TYPE.normal)
        {
            if (GAME_SDK_PLATFORM == SDK_PLATFORM.TENCENT)
            {
                if (loginMode == LoginMode.SDKTestLogin)
                {
                    mGt = gt;
                    mPayType = payType;
                    Singleton<TencentSDK>.Instance().Login(TencentLoginType.PayCheck);
                    return;
                }
			}
			else if (!hasLoginInSDK)
            {
                mGt = gt;
                mPayType = payType;
                Login();
                return;
            }
        }
        StartCoroutine(Buy_Register(gt, payType));
    }
    IEnumerator Buy_Register(GoodsTemplate gt, string payType = "")
    {
        WWWForm setdata = new WWWForm();
        setdata.AddField("goodsId", gt.ID);
        setdata.AddField("description", gt.Desc);
        setdata.AddField("uid", MonoSingleton<Main>.Instance().Uid);
        setdata.AddField("account", Singleton<GameMgr>.Instance().Self.NickName);
        setdata.AddField("goodsType", 1);
        setdata.AddField("serverID", Define.SEVERID);
        setdata.AddField("version", Define.VERSION);
        setdata.AddField("extra", extraInfo3rd.ToString());
        setdata.AddField("deviceId", MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
        setdata.AddField("macAddress", MacAddress);
        setdata.AddField("channelId", ChannelID);
        WWW getData = new WWW(Define.RECHARGEREGISTER_WEB + GAME_ORDER_URL, setdata);
        yield return getData;
        if (getData.error != null)
        {
            NGUIDebug.Log(getData.error);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("网络未连接,请连接后重试！");
        }
        else
        {
            NGUIDebug.Log("payRegisterRes:" + getData.text);
            SimpleJson.JsonObject obj = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonObject;

            int code = Utils.GetInt(obj, "code", -1);
            if (code == 0)
            {
                int registerId = Utils.GetInt(obj, "ID", -1);
                if (registerId >= 0)
                {
                    SimpleJson.JsonObject extra = Utils.GetJson(obj, "extra");
                    bool isIos = false;
#if UNITY_IPHONE
                    isIos = true;
#endif
                    if (isIos || Singleton<VersionSwitch>.Instance().PayType == 2)
                    {
                        WWWForm msg = new WWWForm();
                        msg.AddField("orderid", Utils.GetString(extra, "orderid", string.Empty));
                        msg.AddField("appid", GAME_APP_ID);
                        msg.AddField("paytype", payType);
                        if (payType == "wechat")
                        {
                            msg.AddField("wxappid", SDK_WX_APP_ID);
                        }
                        NGUIDebug.Log("payInfo send=" + string.Concat(new object[]
                        {
                            Utils.GetString(extra, "orderid", string.Empty),
                            ",",
                            payType,
                            ",",
                            SDK_WX_APP_ID,
                            ",",
                            GAME_APP_ID
                        }));
                        WWW payInfo = new WWW("https://pay.game-sdk.example/wmpay/payorder", msg);
                        yield return payInfo;

                        NGUIDebug.Log("payInfo result=" + payInfo.text);
                        if (payInfo.error != null)
                        {
                            yield return null;
                        }
                        else if (payInfo != null)
                        {
                            SimpleJson.JsonObject payResult = SimpleJson.SimpleJson.DeserializeObject(payInfo.text) as JsonObject;
                            if (Utils.GetInt(payResult, "code", -1) == 0)
                            {
                                if (payType == "alipay")
                                {
                                    extra.Add("wanmeiPayInfoNonThird", Utils.GetString(Utils.GetJson(payResult, "data"), "content", string.Empty));
                                }
                                else if (payType == "wechat")
                                {
                                    extra.Add("wanmeiPayInfoNonThird", Utils.GetJson(payResult, "data"));
                                }
                                Pay2SDK(gt, registerId.ToString(), extra, payType);
                            }
                        }

                    }
                    else
                    {
                        Pay2SDK(gt, registerId.ToString(), extra, string.Empty);
                    }
                    MonoSingleton<TalkingDataCommonApi>.Instance().PlayerBuyRequestEvents(registerId.ToString(), gt);
                }
                else
                {
                    Debuger.Log("fail!!!!!!!");
                }

            }
            else
            {
                Debuger.Log("fail!!!!!!!");
            }

        }
    }
    void PayWebSDK(GoodsTemplate template, string registerId, SimpleJson.JsonObject extra)
    {
        string payUrl = Define.VIPWEB_PAY + "?appId=" + GAME_APP_ID + "&orderId=" + Utils.GetString(extra, "orderid", string.Empty) + "&goods=" + template.Desc + "&price=" + template.Price;
        Utils.Notify(UIGameMsgType.UINotify_Open_PayWebView, payUrl);
        NGUIDebug.Log("payUrl " + payUrl);
    }
    #endregion
    #region 升级,下载资源
    public void DownNewVersion(Action at)
    {
        Debug.Log("DownNewVersion");
        NGUIDebug.Log("DownNewVersion");
        string downloadUrl;
        if (IsTest || IsQA)
        {
            downloadUrl = "http://res.game-downloads.example/qmqpby/packages/qmqpby.apk";
        }
        else
        {
            downloadUrl = Define.DOWNLOAD_URL;
        }
        GameObject mUIDownLoad = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIDOWNLOAD);
        mUIDownLoad.GetComponent<UIDownLoad>().InitView(downloadUrl, at);
    }

    //在更新程序中，安装更新程序
    public void InstallApk(string apkFilePath)
    {
        CallAndroid("doInstallApk", apkFilePath);
    }
    #endregion
    #region Pay
    public void IOSPaySuccess(string result)
    {
        SimpleJson.JsonObject j = new SimpleJson.JsonObject();
        j.Add("code", 0);
        j.Add("orderNo", mOrderID);
        j.Add("message", "ios is none message");
        j.Add("extraInfo", payExtraInfo);
        PayResult(j.ToString());
    }
    public void IOSPayFailed(string result)
    {
        SimpleJson.JsonObject j = new SimpleJson.JsonObject();
        j.Add("code", (int)SDKResult.FAILED);
        PayResult(j.ToString());
    }
    string mOrderID = string.Empty;
    string payExtraInfo = string.Empty;
    void Pay2SDK(GoodsTemplate template, string registerId, SimpleJson.JsonObject extra, string payChannel)
    {
        SimpleJson.JsonObject obj = new SimpleJson.JsonObject();
        obj.Add("orderNo", registerId);
        obj.Add("payId", template.ID.ToString());
        obj.Add("goodsId", template.ID.ToString());
        obj.Add("goodsAmount", template.Price * 100);
        obj.Add("goodsName", template.Desc);
        obj.Add("goodsDesc", template.Desc);
        //      购买类型:0-钻石/金币/沙巴克金币等等;1-月卡/终身卡"，
        obj.Add("goodsType", template.MallItemType == 3 ? 1 : 0);
        obj.Add("accountId", userId);
        obj.Add("userId", MonoSingleton<Main>.Instance().Uid.ToString());
        obj.Add("userName", Singleton<GameMgr>.Instance().Self != null ? Singleton<GameMgr>.Instance().Self.NickName : "N/A");
        obj.Add("resultUrl", Define.RECHARGEREGISTER_WEB + GAME_CALLBACK_URL);
        obj.Add("extraInfo", extra);
        obj.Add("checkInfo", extraInfo3rd);
        obj.Add("payChannel", payChannel);

        NGUIDebug.Log("extraInfo:" + extra);
        NGUIDebug.Log("checkInfo:" + extraInfo3rd);
        mOrderID = registerId;
        payExtraInfo = extra.ToString();
        CallAndroid("doPay", obj.ToString());
    }

    public void CloseRechargeWaiting()
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Recharge_Waitting);
    }

    public void PayResult(string _res)
    {
        NGUIDebug.Log("PayResult:" + _res);

        Singleton<AntiIndulgenceMgr>.Instance().CheckNeedVer();

        SimpleJson.JsonObject j = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(_res);
        SDKResult code = (SDKResult)Utils.GetInt(j, "code", 1);
        StartCoroutine(IEPayResult(code.ToString(), Utils.GetString(j, "orderNo", string.Empty), Utils.GetString(j, "message", string.Empty), Utils.GetString(j, "extraInfo", string.Empty)));
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Waitting);

        if (j == null || j.Count == 0 || code == SDKResult.FAILED)
        {
            PopObj ptwo = new PopObj();
            ptwo.Type = PopType.Button1PopView;
            ptwo.TextKey = "TEXT_CHARGE_FAIL";
            Singleton<UIPopsMgr>.Instance().CreatePop(ptwo);
        }
    }

    void AppStorePayResult(string tokens)
    {
        string url = string.Empty;
        if (MonoSingleton<SDKManager>.Instance().ChannelID == 63)
        {
            url = "http://iap.game-sdk.example:8485/check/AppleStore.js";
        }
        else
        {            
            url = Define.RECHARGEREGISTER_WEB + "/verifyorder/" + GAME_SERVER_ID.ToString() + "/apple.js";
        }
        NGUIDebug.Log("AppStorePayResultURL=" + url);
        StartCoroutine(AppStorePayCoinfig(url, tokens));
    }

    IEnumerator AppStorePayCoinfig(string url, string tk)
    {
        WWWForm setdata = new WWWForm();
        setdata.AddField("ID", mOrderID);
        NGUIDebug.Log("ID=" + mOrderID);
        setdata.AddField("receipt", tk);
        setdata.AddField("uid", MonoSingleton<Main>.Instance().Uid);

        WWW getData = new WWW(url, setdata);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Waitting_For_Sevr, true);
        yield return getData;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Waitting_For_Sevr, false);
        if (getData.error != null)
        {
            mOrderID = string.Empty;
            Debuger.Log(getData.error);
            NGUIDebug.Log("getData.error=" + getData.error);
        }
        else
        {
            SimpleJson.JsonObject obj = SimpleJson.SimpleJson.DeserializeObject(getData.text) as JsonObject;
            int code = Convert.ToInt32(obj["code"]);
            NGUIDebug.Log("code==" + code);
            if (code == 0)
            {
                mOrderID = string.Empty;
                Debuger.Log("sucess!!!");
            }
            else
            {
                mOrderID = string.Empty;
                Debuger.Log("fail!!!");
            }
        }
    }
    IEnumerator IEPayResult(string codeid, string orderID, string message, string extraInfo)
    {
        string url = Define.RECHARGEREGISTER_WEB + "/pay/result"; //支付结果通知
        NGUIDebug.Log("URLStart" + url);
        WWWForm setdata = new WWWForm();
        setdata.AddField("ID", orderID);
        setdata.AddField("payChannel", GAME_TD_NAME);
        setdata.AddField("code", codeid);
        setdata.AddField("extra", extraInfo);
        WWW getData = new WWW(url, setdata);
        yield return getData;
        NGUIDebug.Log("URLBackSuccess" + url);
        if (getData.error != null)
        {
            Debuger.LogError("@Error Cannot Find Pay Result URL");
        }
    }
    #endregion
    #region other
    public void Quit()
    {
        CallAndroid("doExit");
    }


    public void Report(SDKReportType type)
    {
		if (GAME_HAS_REPORT ){
            SimpleJson.JsonObject jobject = new SimpleJson.JsonObject();
            SimpleJson.JsonObject content = new SimpleJson.JsonObject();
            content["status"] = (int)type;
            content["introduce"] = string.Empty;
            if (Singleton<GameMgr>.Instance().Self != null)
            {
                content["roleId"] = Singleton<GameMgr>.Instance().Self.Uid.ToString();
                content["roleName"] = Singleton<GameMgr>.Instance().Self.NickName;
                content["roleLevel"] = Singleton<GameMgr>.Instance().Self.Level.ToString();
                content["gender"] = Singleton<GameMgr>.Instance().Self.Sex == 0 ? "男" : "女";
                content["vipLevel"] = Singleton<GameMgr>.Instance().Self.VIP.ToString();

                SimpleJson.JsonArray balance = new SimpleJson.JsonArray();
                SimpleJson.JsonObject sz = new SimpleJson.JsonObject();

                sz["id"] = "2001";
                sz["name"] = "钻石";
                sz["num"] = Singleton<GameMgr>.Instance().Self.Diamond;

                SimpleJson.JsonObject jb = new SimpleJson.JsonObject();

                jb["id"] = "1001";
                jb["name"] = "金币";
                jb["num"] = Singleton<GameMgr>.Instance().Self.Money;

                balance.Add(sz);
                balance.Add(jb);

                content["balance"] = balance;

            }
            else
            {
                content["roleId"] = "N/A";
                content["roleName"] = "N/A";
                content["roleLevel"] = "0";
                content["gender"] = "男";
                content["vipLevel"] = "0";
                SimpleJson.JsonArray balance = new SimpleJson.JsonArray();
                SimpleJson.JsonObject sz = new SimpleJson.JsonObject();

                sz["id"] = "2001";
                sz["name"] = "钻石";
                sz["num"] = 0;

                SimpleJson.JsonObject jb = new SimpleJson.JsonObject();

                jb["id"] = "1001";
                jb["name"] = "金币";
                jb["num"] = 0;

                balance.Add(sz);
                balance.Add(jb);

                content["balance"] = balance;
            }
            jobject["dataType"] = 0;
            jobject["content"] = content;
            CallAndroid("doReport", jobject.ToString());
        }
    }


    public void DoLog(string msg)
    {
        NGUIDebug.Log(msg);
    }

    public void DoMessage(string textKey)
    {
        string s = Localization.Get(textKey);
        PopObj ptwo = new PopObj();
        ptwo.Type = FrameWork.PopType.Button1PopView;
        ptwo.TextKey = s;
        Singleton<UIPopsMgr>.Instance().CreatePop(ptwo);
    }
    /// <summary>
    /// 截屏
    /// </summary>
    public void DoScreenShot(string param)
    {
        StartCoroutine(StartScreenShot());
    }
    public void CallQQ(string param)
    {
        CallAndroid("callQQ", param);
    }
    IEnumerator StartScreenShot()
    {
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        byte[] bytes = ScaleTexture(screenShot, 1152, 786).EncodeToJPG(20);
        CallAndroid("setScreenShotData", bytes);
    }

    Texture2D ScaleTexture(Texture2D tex, int width, int height)
    {
        Texture2D tex2 = new Texture2D(width, height, tex.format, false);
        for (int i = 0; i < tex2.height; i++)
        {
            for (int j = 0; j < tex2.width; j++)
            {
                Color color = tex.GetPixelBilinear((float)j / tex2.width, (float)i / tex2.height);
                tex2.SetPixel(j, i, color);
            }
        }
        tex2.Apply();
        return tex2;
    }

    public void CopyTextMsg(string msg)
    {
        CallAndroid("doCopy", msg);
    }

    public void Toast(string msg)
    {
        CallAndroid("doToast", msg);
    }
    #endregion

    #region platform bridge

    public ReturnType GetAndroid<ReturnType>(string methodName, ReturnType defaultValue = default(ReturnType), params object[] args)
    {
        ReturnType result = defaultValue;
        try
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = jo.Call<ReturnType>(methodName, args);
            }
#endif
        }
        catch { }
        return result;
    }
    #region android method
    public void CallAndroid(string methodName, params object[] args)
    {
        try
        {

#if UNITY_ANDROID && !UNITY_EDITOR
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(methodName, args);
            }
#endif
        }
        catch { }
    }

    public bool IsMonitor()
    {
        return true;
    }
    #endregion
    public void OnLogin(string msg)
    {
        CallAndroid("onLogin", msg);
    }
    public void OnRegister(string msg)
    {
        CallAndroid("onRegister", msg);
    }
    public void SendGameMessage(string msg)
    {
        CallAndroid("onGameMessage", msg);
    }
    #endregion
}
