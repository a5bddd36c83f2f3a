/*
 * Drives the login screen. Awake prepares a hidden loading bar, loads saved accounts, registers
 * OnLoad for the load-scene notification and picks the logo. Start fills the version info, plays
 * music, asks for the login popup and starts downloading the notice and marquee JSON. OnLoad
 * starts loading MainMenu once, and Update polls the load each frame, entering the scene at 0.9
 * progress. Update also watches the static CanNotConnect flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using SimpleJson;
using FrameWork;

//登陆界面
[AddComponentMenu("Game/UILoginView")]
public class UILoginView : UIView 
{
	/// <summary>
	/// Static, so it is shared by every instance. OnEnable resets it, and it blocks repeated OnLoad
	/// calls and the login popup request while a load is running.
	/// </summary>
	static bool m_startloading = false;

	UILoadScene loadingSlider;

	/// <summary>
	/// Polled each frame by Update, which shows the error once, sets the game status to unlogged,
	/// and clears the flag.
	/// </summary>
	public static bool CanNotConnect;
	protected override void Awake()
	{
		base.Awake();

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Popup_Login_View, false);

		loadingSlider = MonoSingleton<UIMgr>.Instance().LoadUI(EN_UI_TYPE.LOADSCENE, true).GetComponent<UILoadScene>();

		loadingSlider.SetPress(0f, null);

		Utils.SetActive<UILoadScene>(loadingSlider, false);

		m_debugIndex = 0;

		//新账号系统 读取本地保存的账户
		Singleton<AccountMgr>.Instance().LoadFromDB();

		Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Load_Scene, this, OnLoad);

		MonoSingleton<UIMgr>.Instance().ShowGameManager();

		m_loginBg = transform.Find("PanelLoading/Texture").GetComponent<UITexture>();
		m_loginBg.mainTexture = Resources.Load<Texture2D>(MonoSingleton<UIMgr>.Instance().GetHpLoadTex());

		Transform tfLogoNormal = transform.Find("PanelLoading/Logo_Ani/Logo");
		Transform tfLogoLeft  = transform.Find("PanelLoading/Logo_Ani/LogoLeft");

		// An HpName of 1 shows the left logo instead of the normal one.
		if(Define.HpName  == 1)
		{
			Utils.SetActive<Transform>(tfLogoNormal, false);
			Utils.SetActive<Transform>(tfLogoLeft, true);
		}
		else
		{
			Utils.SetActive<Transform>(tfLogoNormal, true);
			Utils.SetActive<Transform>(tfLogoLeft, false);
		}
	}

	void Start()
	{
		transform.Find("info/VersionLb").GetComponent<UILabel>().text = String.Format("版本:{0}", Define.VERSION );

		transform.Find("info/ChannelLb").GetComponent<UILabel>().text = MonoSingleton<SDKManager>.Instance().ChannelID.ToString ();

		transform.Find("info/V").GetComponent<UILabel>().text = MonoSingleton<SDKManager>.Instance().PACKAGE_VERSION_CODE;

		// The info panel shows only when appraisal mode is off and the language file is
		// "Language_zh".
		Utils.SetActive<Transform>(transform.Find("info"), !Singleton<VersionSwitch>.Instance().OpenAppraisal && Define.LAUGUAGEFILE == "Language_zh");
		MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_DENGLU);

		CheckPlatform();

		StartCoroutine(GetNotice());
	}

	void CheckPlatform()
	{
		// Skips the popup request when the screen is inactive or a scene load has started.
		if(!transform.gameObject.activeInHierarchy || m_startloading) return;

		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Popup_Login_View);
	}

	void OnEnable()
	{
		m_startloading = false;
	}

	void OnLoad(System.Object obj)
	{
		if(m_startloading) return;

		m_startloading = true;
		
		Utils.SetActive<UILoadScene>(loadingSlider, true);
		
		loadingSlider.SetPress(0.25f, null);
		
		MonoSingleton<SceneLoadManager>.Instance().LoadScene("MainMenu");
	}

	void Update()
	{
		//网络连接判断

		if(CanNotConnect)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SERVER_CONNNECT_ERROR");

			MonoSingleton<Main>.Instance().GameStatus = GameStatus.GameStatus_AccountUnLogin;

			CanNotConnect = false;
		}

		if(m_startloading)
		{
			if(MonoSingleton<SceneLoadManager>.Instance().GetCurAsync == null) 
			{
				NGUIDebug.Log("UILogin view m_async null !");
			}
			else if(MonoSingleton<SceneLoadManager>.Instance().GetCurAsync.progress >= 0.9f)
			{
				FrameWork.TimeDebug.Log("准备进入游戏主场景，时间：{0}");

				MonoSingleton<SceneLoadManager>.Instance().ReadyEnterNextScene(null);

				m_startloading = false;
			}
		}
	}

	int m_debugIndex;

	UITexture m_loginBg;

	#region 获取公告内容
	/// <summary>
	/// Fetches the notice and then the marquee in turn. A request with an error or an empty body
	/// leaves that NetMgr field as it was; otherwise the body is decoded as UTF-8 and parsed into a
	/// JsonObject.
	/// </summary>
	IEnumerator GetNotice()
	{
		//获取公告
		StopCoroutine("GetNotice");

		NGUIDebug.Log("noticeURL：" + ResourceMgr.ResourceNoticeURL);
		NGUIDebug.Log("pmdURL：" + ResourceMgr.ResourcePMDURL);
		
		WWW ntc = new WWW (ResourceMgr.ResourceNoticeURL);
		yield return ntc;
		if (ntc.error == null && !string.IsNullOrEmpty(ntc.text)) {  
			MonoSingleton<NetMgr>.Instance().AnnouceJson = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (Encoding.UTF8.GetString (ntc.bytes));
			NGUIDebug.Log ("noticeInfo：" + MonoSingleton<NetMgr>.Instance ().AnnouceJson);
		}
		
		WWW pmd = new WWW (ResourceMgr.ResourcePMDURL);
		yield return pmd;
		if (pmd.error == null && !string.IsNullOrEmpty(pmd.text)) {  
			MonoSingleton<NetMgr>.Instance().PaoMaDengJson = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (Encoding.UTF8.GetString (pmd.bytes));
			NGUIDebug.Log ("pmdInfo：" + MonoSingleton<NetMgr>.Instance ().PaoMaDengJson);
		}
	}
	#endregion

}
