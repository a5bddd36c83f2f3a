/*
 * Fetches a version descriptor from the CDN and applies the server addresses and update rules it
 * carries. It also loads the local config directory into the sensitive-word, whitelist and JSON
 * stores once per run, caches textures read from disk, and saves screenshots. Each long step runs
 * as a coroutine on this one MonoBehaviour, so callers pass an Action that fires when the step
 * ends instead of waiting on a return value. CheckVersion must set ResourceVersionURL before
 * GetVersion reads it, and LoadResource's static flag makes later calls skip straight to their
 * callback.
 */
using System.Collections;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using System;
using SimpleJson;
using System.Linq;
using FrameWork;

public class ResourceMgr : MonoSingleton<ResourceMgr>
{
    /// <summary>
    /// Decoded textures keyed by the file path they were read from; an entry whose value is null
    /// counts as not cached and is read again.
    /// </summary>
    public Dictionary<string, Texture2D> NetPic = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Set by CheckVersion; only the version URL is fetched here, while the notice and message URLs
    /// stay in these statics for other readers.
    /// </summary>
    public static string ResourceVersionURL;

    public static string ResourceNoticeURL;

    public static string ResourcePMDURL;

    /// <summary>
    /// Static, so once any loader run finishes, every later LoadResource call in the process skips
    /// loading and just invokes its callback.
    /// </summary>
    private static bool resourcesLoadingEnd = false;
    /// <summary>
    /// Entry count of the source directory and the number of files handled so far; together they
    /// drive the loading bar in LoadSingleFile.
    /// </summary>
    private int m_totlelength;
    private int m_progres;

    /// <summary>
    /// Reset to 0 after a successful fetch; GetVersion uses it to cap retries.
    /// </summary>
    int requestTime = 0;                    // 请求版本次数
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Unloads assets nothing references any more, then forces a full managed garbage collection;
    /// SceneLoadManager calls it at the start of every async scene load.
    /// </summary>
    public void ResoureceGC()
    {
        Debuger.Log("StartTOGC");
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void CheckVersion(Action action)
    {
        // The "{0}" stays in the template so the three format calls below can each insert a
        // different config-file path, with Clock.TIMERequestId kept after the "?" as the query
        // string.
        string tempCdnUrl = Define.CDN_URL_PRE + MonoSingleton<SDKManager>.Instance().GAME_CDN_URL + MonoSingleton<SDKManager>.Instance().PACKAGE_VERSION_CODE + "/" + Define.VERSIONURL +
            "{0}?" + Clock.TIMERequestId;

        ResourceVersionURL = string.Format(tempCdnUrl, "/ConfigurationFiles/version/version.txt");
        ResourceNoticeURL = string.Format(tempCdnUrl, "/ConfigurationFiles/notice/notice.txt");
        ResourcePMDURL = string.Format(tempCdnUrl, "/ConfigurationFiles/message/message.txt");

        NGUIDebug.Log("Start Check CDN,CDN URL:" + ResourceVersionURL);
        Debuger.Log("Start Check CDN,CDN URL:" + ResourceVersionURL);
        // Only starts the fetch; the action runs later from GetVersion, possibly after the player
        // answers an update dialog.
        StartCoroutine(GetVersion(action));
    }

    public void LoadSinglePic(string filePath,System.Action LoadEnd = null)
    {
        StartCoroutine(ILoadSingleFile(filePath, LoadEnd));
    }

    /// <summary>
    /// If the path already holds a non-null texture, or the file does not exist, nothing is read,
    /// but LoadEnd still fires, so callers must check NetPic to know whether a texture is present.
    /// </summary>
    IEnumerator ILoadSingleFile(string filePath, System.Action LoadEnd = null)
    {
        bool cached = NetPic.ContainsKey(filePath) && NetPic[filePath] != null;
        if (!cached && File.Exists(filePath))
        {
            // Waits one frame before the blocking read.
            yield return null;

            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, (int)fileStream.Length);
                //创建Texture  
                Texture2D m_Texture = new Texture2D(1, 1, Define.GetTextureFormat, false);
                m_Texture.LoadImage(bytes);
                m_Texture.Apply();
                Debuger.Log("Start Load Image & Img Name URL :" + filePath);
                // Indexer assignment overwrites a stale null entry, where Add would throw on the
                // existing key.
                NetPic[filePath] = m_Texture;

                fileStream.Flush();
                fileStream.Close();

            }
        }
        if (LoadEnd != null)
        {
            LoadEnd();
        }
        yield break;
    }

    IEnumerator GetVersion(Action action)
    {
        if (Define.ReadLocalCDN)
        {
            NGUIDebug.Log("Read Local CDN Data");
            DefineReader tmpDefineReader = Singleton<DefineReader>.Instance();
            Define.SEVERID = Convert.ToInt32(tmpDefineReader["CheckDefine", "serverId"]);
            Define.WEB_SERVER_URL = tmpDefineReader["CheckDefine", "ip"].ToString();
            Define.EXCHANGE_WEB = tmpDefineReader["CheckDefine", "exchangeweb"].ToString();
            Define.CHAT_WEB = tmpDefineReader["CheckDefine", "chatweb"].ToString();
            Define.HOTFIX_WEB = tmpDefineReader["CheckDefine", "hotfixweb"].ToString();
            Define.RECHARGEREGISTER_WEB = tmpDefineReader["CheckDefine", "rechargeRegister"].ToString();
            Define.DOWNLOAD_URL = tmpDefineReader["CheckDefine", "downLoadURL"].ToString();
            Define.VERSION = tmpDefineReader["Define", "Version"].ToString();
            Singleton<VersionSwitch>.Instance().SetVersionSwitch(null);
            if (action != null)
                action();
            yield break;
        }
        // Reached only when Define.ReadLocalCDN is off; the branch above takes every value from
        // the local DefineReader and passes null to SetVersionSwitch.
        WWW cdnWwww = new WWW(ResourceVersionURL);
        yield return cdnWwww;
        if (cdnWwww.error != null)
        {
            NGUIDebug.Log("@ERROR : tryTimes:" + requestTime + "  error:" + cdnWwww.error);
            // The comparison uses the value before the increment: failures seen with requestTime 0
            // through 4 retry, so the sixth failure in a row shows the popup and no more requests
            // are made. Its button quits the application unless VERSION_TYPE is Cptest.
            if (requestTime++ >= 5)
            {
                PopObj tempPop = new PopObj();
                tempPop.Type = PopType.Button1PopView;
                tempPop.TextKey = "TEXT_CHECK_VERSION_FAIL";
                tempPop.CallBack = (o) =>
                                {
                                    if (Define.VERSION_TYPE != VersionType.Cptest)
                                        Application.Quit();
                                };
                Singleton<UIPopsMgr>.Instance().CreatePop(tempPop);
            }
            else
            {
                yield return new WaitForEndOfFrame();
                // Retries by starting a new coroutine rather than looping, so this one ends here;
                // the action is carried along to whichever attempt succeeds.
                this.StartCoroutine(GetVersion(action));
            }
        }
        else
        {
            // Reset so a later CheckVersion gets the full retry budget again.
            requestTime = 0;
            JsonObject webData = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(cdnWwww.text);
            var tmpVersionSwitch = Singleton<VersionSwitch>.Instance();
            NGUIDebug.Log("cdnData:" + webData);
            Debuger.Log("cdnData:" + webData);
            // Missing keys fall back to the given defaults, e.g. serverId becomes -1 and most
            // addresses become empty strings.
            Define.SEVERID = Utils.GetInt(webData, "serverId", -1);
            Define.WEB_SERVER_URL = Utils.GetString(webData, "ip", string.Empty);
            Define.EXCHANGE_WEB = Utils.GetString(webData, "exchangeweb", string.Empty);
            Define.CHAT_WEB = Utils.GetString(webData, "chatweb", "https://pcprizecenter.example/");
            Define.HOTFIX_WEB = Utils.GetString(webData, "hotfixweb", string.Empty);
            Define.RECHARGEREGISTER_WEB = Utils.GetString(webData,"rechargeRegister", string.Empty);
            Define.REPORT_URL = Utils.GetString(webData, "reportURL", "http://stats.example:18888/statistics/operation");
            Define.EXTENDINFO = Utils.GetString(webData, "extendinfo", string.Empty);
            // The versionSwitch object sets VersionUpdate and VersionUpdateCode, which decide the
            // dialog below.
            tmpVersionSwitch.SetVersionSwitch(Utils.GetJson(webData, "versionSwitch"));

            JsonObject hotFix = Utils.GetJson(webData, "hotFix");
            int type = Utils.GetInt(hotFix, "type", -1);
            string content = Utils.GetString(hotFix, "content", string.Empty);
            Define.DOWNLOAD_URL = Utils.GetString(hotFix, "downloadURL", "http://download.example");

            NGUIDebug.Log("VersionUpdate " + tmpVersionSwitch.VersionUpdate +
                " VersionUpdateCode " + tmpVersionSwitch.VersionUpdateCode);

            // A hotFix type other than -1 or 0 takes priority: the notice board gets the content
            // text, a flag that is true only for type 2, the download URL and the action.
            // Otherwise an update is offered only when VersionUpdate is set and its code differs
            // from this build's PACKAGE_VERSION_CODE; in every other case the action runs at once.
            if (type != -1 && type != 0)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINOTICEVERSIONBOARD).GetComponent<UINoticeVersionBoardView>().InitView(content, type == 2, Define.DOWNLOAD_URL, action);
            }
            else if (tmpVersionSwitch.VersionUpdate)
            {
                if (tmpVersionSwitch.VersionUpdateCode != MonoSingleton<SDKManager>.Instance().PACKAGE_VERSION_CODE)
                {
                    // The first callback starts DownNewVersion with the action; the last argument
                    // lets the player continue straight to the action.
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISCANDBTN).GetComponent<UIScAndBtn>()
                        .InitView(content, "更新下载", "更新安装", "继续游戏", () =>
                        {
                            MonoSingleton<SDKManager>.Instance().DownNewVersion(action);
                        }, action);
                }
                else
                {
                    if (action != null)
                        action();
                }
            }
            else
            {
                if (action != null)
                    action();
            }
        }
        yield break;
    }

    public void LoadResource(Action action)
    {
        // When an earlier loader has finished, the action runs synchronously and nothing is
        // started.
        if (resourcesLoadingEnd)
        {
            if (action != null)
                action();
            return;
        }
        StartCoroutine(loader(action));
    }

    /// <summary>
    /// Files are handled one at a time, each waiting for the previous coroutine; a missing source
    /// directory goes straight to the completion steps, so the action still runs.
    /// </summary>
    public IEnumerator loader(Action action)
    {
        TimeDebug.Log("加载本地资源，时间：{0}");
        UILoadScene go = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>();
        string JsonPath = HotFix.GetDataPath(FIX_TYPE.config) + "source";
        if (Directory.Exists(JsonPath))
        {
            // Subdirectories count toward the total, but LoadSingleFile skips them because
            // File.Exists is false for a directory, so they never advance the bar.
            m_totlelength =  Directory.GetFileSystemEntries(JsonPath).Length;
            m_progres = 0;

            string[] files = Directory.GetFileSystemEntries(JsonPath);
            foreach (string file in files)
            {
                yield return StartCoroutine(LoadSingleFile(file, go));
            }
        }
        yield return new WaitForEndOfFrame();
        // The flag is set before ClearCache and the callback, so a LoadResource call made inside
        // the action returns at once.
        resourcesLoadingEnd = true;
        // ClearCache returns immediately; the unload happens five seconds later on its own
        // coroutine.
        ClearCache();
        MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.PackageInfo, "资源加载成功");
        if (action != null)
            action();
    }

    IEnumerator LoadSingleFile(string filePath, UILoadScene go)
    {
        if (File.Exists(filePath))
        {
            // Only names containing SensitiveWord or TYDBYEN are read; every other file just
            // advances the progress bar.
            if (filePath.Contains("SensitiveWord") || filePath.Contains("TYDBYEN"))
            {
                yield return null;
                using (StreamReader sw = new StreamReader(filePath))
                {
                    if (filePath.Contains("SensitiveWord"))
                    {
                        Singleton<SensitiveWordMgr>.Instance().LoadWordFile(sw.ReadToEnd());
                    }
                    else if (filePath.Contains("channelConfig"))
                    {
                    }
                    else if (Path.GetFileNameWithoutExtension(filePath).Contains("TYDBYEN"))
                    {
                        try
                        {
                            // The hfwhitelist_zh file is decrypted to a Base64 string whose bytes
                            // go to Localization; any other TYDBYEN file is decrypted and
                            // registered with JsonMgr under its file name with the marker removed,
                            // e.g. itemTYDBYEN.json becomes "item".
                            if (Path.GetFileNameWithoutExtension(filePath).Contains("hfwhitelist_zh"))
                            {
                                string value = Singleton<SecurityUtils>.Instance().Decrypto(sw.ReadToEnd()); 
                                Localization.LoadWhiteList(Convert.FromBase64String(value));
                            }
                            else
                            {
                                Singleton<JsonMgr>.Instance().AddJson(Path.GetFileNameWithoutExtension(filePath).Replace("TYDBYEN", string.Empty), Singleton<SecurityUtils>.Instance().Decrypto(sw.ReadToEnd()));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A decryption or decoding failure is logged, and the loader goes on
                            // to the next file.
                            Debuger.LogError(filePath + " " + ex);
                        }
                    }
                }
            }
            // The bar covers only the first quarter: m_progres is read before the increment, so
            // with 8 entries the values run 0, 0.03125, … up to 0.25 × 7 / 8 = 0.21875.
            go.SetPress(0.25f * m_progres++ / m_totlelength);
        }
    }

    public void ClearCache()
    {
        StartCoroutine(_ClearCache());
    }

    IEnumerator _ClearCache()
    {
        // Each ClearCache call starts its own timer, so calls made close together unload more than
        // once.
        yield return new WaitForSeconds(5.0f);
        Resources.UnloadUnusedAssets();
    }

    public void GetScreen()
    {
        StartCoroutine(IEGetCurScreen());
    }

    IEnumerator IEGetCurScreen()
    {
        // The multiplications by 0 and 5/5 leave origin (0,0) and the full screen size, e.g.
        // 1920×1080.
        Rect rect = new Rect(Screen.width * 0, Screen.height * 0, (Screen.width * 5 / 5), (Screen.height * 5 / 5));
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the current render target, so it must run after the frame has
        // finished rendering.
        yield return new WaitForEndOfFrame();
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        byte[] bytes = screenShot.EncodeToJPG();
        string filename = HotFix.GetDataPath(FIX_TYPE.screenshot) + "Screenshot" + Clock.TIMERequestId + ".jpg";
        if (!Directory.Exists(HotFix.GetDataPath(FIX_TYPE.screenshot)))
        {
            Directory.CreateDirectory(HotFix.GetDataPath(FIX_TYPE.screenshot));
        }
        // A write failure is only logged; the log line and the capture popup below still appear.
        try
        {
            File.WriteAllBytes(filename, bytes);
        }
        catch (Exception ex)
        {
            Debuger.Log("ex==" + ex);
        }
        Debuger.Log(string.Format("截屏了一张图片: {0}", filename)); //截图保存的路径 
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("Screen_Capture");
    }


}
