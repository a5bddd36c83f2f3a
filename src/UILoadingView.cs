/*
 * Drives the first loading screen. Awake registers definitions and creates core managers, and
 * InitGame fills the publishing notice and creates the remaining singletons one per frame. With no
 * connection, a one-button popup appears instead. Otherwise the Login scene loads while the
 * version check runs the config, texture and activity hot-fixes, and completion of the texture
 * hot-fix moves on to the next scene. m_startTime gives two of the waits a one-second minimum.
 */
using System.Collections;
using System.IO;
using FrameWork;
using UnityEngine;

public class UILoadingView : UIView
{
	/// <summary>
	/// Reference time for the one-second waits; set in Awake and set again after the first wait in
	/// Creator.
	/// </summary>
	private float m_startTime;
	private UILabel publishInfo;
	private UILabel health;

	protected override void Awake()
	{
		base.Awake();
		publishInfo = transform.Find("PanelLoading/PublishInfo").GetComponent<UILabel>();
		health = transform.Find("PanelLoading/HealthGame").GetComponent<UILabel>();
		m_startTime = Time.time;
		TimeDebug.openTime = Time.time;
		TimeDebug.Log("进入游戏，开始加载游戏设置和基础预制件，时间：{0}");
		Singleton<SetMgr>.Instance().SaveToggleDB(Toggle.debug, false);
		PrefabDefine.Register();
		MusicDefine.Register();
		UIDefine.Register();
		MonoSingleton<SDKManager>.Instance();
		MonoSingleton<UIPopSeriesMgr>.Instance();
		Define.ReadDefineConfigAndSetting();
		Singleton<Localization>.Instance();

		bool isTestChannel = MonoSingleton<SDKManager>.Instance().IsTest || MonoSingleton<SDKManager>.Instance().IsQA;
		bool isDebugVersion = Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha;
		// In Debug or Alpha builds on test or QA channels that do not read the local CDN, the
		// channel input UI appears first, and InitGame starts only from its callback.
		if (!Define.ReadLocalCDN && isTestChannel && isDebugVersion)
		{
			MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UICHANNELINPUT).GetComponent<UIChannelInput>().Init(() =>
			{
				StartCoroutine(InitGame());
			});
		}
		else
		{
			StartCoroutine(InitGame());
		}
	}

	private IEnumerator InitGame()
	{
		// The publishing notice is filled only when the language file is Language_zh.
		if (Define.LAUGUAGEFILE == "Language_zh")
		{
			string path = HotFix.GetDataPath(FIX_TYPE.config) + "source/TYDBYENPublishInfo.json";
			string json = string.Empty;
			// The hot-fix copy is decrypted before parsing; the bundled resource is parsed as
			// plain text.
			if (File.Exists(path))
			{
				using (StreamReader reader = new StreamReader(path))
				{
					json = Singleton<SecurityUtils>.Instance().Decrypto(reader.ReadToEnd());
				}
			}
			else
			{
				TextAsset asset = Resources.Load<TextAsset>("Json/PublishInfo");
				if (asset != null)
				{
					json = asset.text;
				}
			}
			SimpleJson.JsonObject root = (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(json);
			publishInfo.text = string.Empty;
			// The first entry whose appName equals the SDK game name fills the notice; with no
			// match the label stays empty.
			foreach (SimpleJson.JsonObject info in root.Values)
			{
				if (!Utils.GetString(info, "appName", string.Empty).Equals(MonoSingleton<SDKManager>.Instance().GAME_NAME))
				{
					continue;
				}
				Define.PublishInfo = string.Format(Localization.Get("TEXT_PUBLISH"),
					Utils.GetString(info, "copyrightOwner", string.Empty),
					Utils.GetString(info, "publishingUnit", string.Empty),
					Utils.GetString(info, "approvalNumber", string.Empty),
					Utils.GetString(info, "publicationNumber", string.Empty),
					Utils.GetString(info, "recordNumber", string.Empty));
				publishInfo.text = Define.PublishInfo;
				break;
			}
		}
		health.text = "TEXT_HEALTH";
		yield return StartCoroutine(Creator());
		LoadingGame();
	}

	private IEnumerator Creator()
	{
		MonoSingleton<Loom>.Instance();
		yield return new WaitForEndOfFrame();
		MonoSingleton<NetMgr>.Instance();
		yield return new WaitForEndOfFrame();
		MonoSingleton<Main>.Instance();
		yield return new WaitForEndOfFrame();
		MonoSingleton<Net>.Instance();
		yield return new WaitForEndOfFrame();
		Singleton<SensitiveWordMgr>.Instance().LoadWordFile(Resources.Load<TextAsset>("SensitiveWord").text);
		yield return new WaitForEndOfFrame();
		MusicMngr.Instance();
		yield return new WaitForEndOfFrame();
		MonoSingleton<TalkingDataCommonApi>.Instance();
		yield return new WaitForEndOfFrame();
		MonoSingleton<DevelopTool.FPSControllor>.Instance();
		// Holds until at least one second has passed since Awake, for example 0.4 more seconds if
		// creation took 0.6.
		yield return new WaitUntil(() => Time.time - m_startTime >= 1f);
		m_startTime = Time.time;
		MonoSingleton<AndroidPushNotification>.Instance();
		MonoSingleton<SDKManager>.Instance().CallAndroid("hideSplashView", new object[0]);
	}

	private void LoadingGame()
	{
		TimeDebug.Log("开始加载场景，时间：{0}");
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			PopObj pop = new PopObj();
			pop.Type = PopType.Button1PopView;
			pop.TextKey = "TEXT_CHECK_VERSION_COUS_NOT_NET";
			// On confirm the popup quits the application, except in Cptest builds; loading stops
			// here either way.
			pop.CallBack = new NotifyCallBack(o =>
			{
				if (Define.VERSION_TYPE != VersionType.Cptest)
				{
					Application.Quit();
				}
			});
			Singleton<UIPopsMgr>.Instance().CreatePop(pop);
			return;
		}
		MonoSingleton<SceneLoadManager>.Instance().LoadScene("Login", null);
		MonoSingleton<LoadBundleFormNet>.Instance().Prepare();
		MonoSingleton<ResourceMgr>.Instance().CheckVersion(() =>
		{
			// The config hot-fix runs inside the version-check callback; its name filter returns
			// false for names containing SensitiveWord, the current language file, TYDBYEN or
			// UserAgreement.
			HotFix.CreateHotFix("CONFIG_HOTFIX", FIX_TYPE.config, false, true, false, 5,
				new HotFixFileNameCheck(fileName =>
					!fileName.Contains("SensitiveWord") &&
					!fileName.Contains(Define.LAUGUAGEFILE) &&
					!fileName.Contains("TYDBYEN") &&
					!fileName.Contains("UserAgreement")),
				() =>
				{
					// After the config hot-fix, the language file is reloaded from the hot-fix
					// path when it exists. Only then does the texture hot-fix start, and its
					// completion calls EnterNextScene.
					string languagePath = HotFix.GetDataPath(FIX_TYPE.config) + "source/" + Define.LAUGUAGEFILE + ".json";
					if (File.Exists(languagePath))
					{
						using (StreamReader reader = new StreamReader(languagePath))
						{
							Localization.LoadCSV(System.Text.Encoding.UTF8.GetBytes(reader.ReadToEnd()));
						}
					}
					HotFix.CreateHotFix("TEXTURE_HOTFIX", FIX_TYPE.texture, false, true, false, 5, null, EnterNextScene, null);
				}, "listDate");
			HotFix.CreateHotFix("ACTIVE_HOTFIX", FIX_TYPE.active, true, false, false, 5, null, null, null);
		});
	}

	private void EnterNextScene()
	{
		StartCoroutine(IEnterNextScene());
	}

	private IEnumerator IEnterNextScene()
	{
		// Waits until one second after the reset in Creator, so a fast hot-fix still leaves the
		// loading screen up for that long.
		yield return new WaitUntil(() => Time.time - m_startTime >= 1f);
		MonoSingleton<SceneLoadManager>.Instance().ReadyEnterNextScene(null);
	}
}
