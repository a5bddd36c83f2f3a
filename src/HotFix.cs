/*
 * Downloads updated resource files for one FIX_TYPE into the persistent data folder. CreateHotFix
 * spawns a persistent GameObject carrying a HotFix. That component fetches a remote check record
 * and compares it with the saved one. If they differ, it fetches the remote file list, works out
 * which files are missing or changed, and starts one download coroutine per file. When the listed
 * sizes of finished files reach the total, the caller's finish callback runs and then the new list
 * and check records are saved, so those records are only stored after every needed file was
 * written. One retry budget is shared by all requests, and running out of it ends in DownLoadFail.
 */
using FrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class HotFix : MonoBehaviour
{
    #region 外部公开静态方法
    /// <summary>
    /// Per type: true once a check found nothing to do or a download saved its records; false while
    /// a run is in progress or after a failure. Read through CheckIsDown.
    /// </summary>
    static Dictionary<FIX_TYPE, bool> checkFixOver = new Dictionary<FIX_TYPE, bool>();

    /// <summary>
    /// Set before a run starts and never cleared in this file, so a second CreateHotFix for the
    /// same type in the same session returns at once, even if the first run failed.
    /// </summary>
    static Dictionary<FIX_TYPE, bool> alreadyCheckThisTime = new Dictionary<FIX_TYPE, bool>();


    /// <summary>
    /// 创建一个热更新行为
    /// </summary>
    /// <param name="hotFixData"></param>
    public static void CreateHotFix(string objectName, FIX_TYPE type, bool clearOld = false, bool loadScene = false, bool mustVic = false, int tryTime = 1, HotFixFileNameCheck hotfixFileNameCheck = null, Action finishDeleg = null, string localCheckFile = null)
    {
        // Every skip case still calls finishDeleg synchronously, so callers can chain on it either
        // way.
        if (Define.CloseHotFix || string.IsNullOrEmpty(Define.HOTFIX_WEB) || CheckIsDownThisTime(type))//关闭了热更
        {
            if (finishDeleg != null)
            {
                finishDeleg();
            }
            if (Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("End HotFix Right Now");
            }
            return;
        }
        alreadyCheckThisTime[type] = true;

        GameObject gameObj = new GameObject(objectName);
        HotFix hotfix = gameObj.AddComponent<HotFix>();
        hotfix.CheckAndDownLoad(type, clearOld, loadScene, mustVic, tryTime, hotfixFileNameCheck, finishDeleg, localCheckFile);
        DontDestroyOnLoad(gameObj);
    }


    /// <summary>
    /// 下载的存储目录
    /// </summary>
    public static string DownLoadPath
    {
        get { return Application.persistentDataPath; }
    }


    /// <summary>
    /// 获取本地CheckData的路径名
    /// </summary>
    /// <returns></returns>
    public static string GetCheckPath(FIX_TYPE type)
    {
        // QA and test builds use the bare type name as the folder, e.g.
        // persistentDataPath/<type>/checkDate. Other builds prefix the folder with "xj" unless the
        // language file is Language_zh.
        if (MonoSingleton<SDKManager>.Instance().IsQA || MonoSingleton<SDKManager>.Instance().IsTest)
        {
            return DownLoadPath + "/" + type.ToString() + "/" + "checkDate";
        }
        else
        {
            string t = Define.LAUGUAGEFILE == "Language_zh" ? string.Empty : "xj";
            return DownLoadPath + "/" + t + type.ToString() + "/" + "checkDate";
        }
    }
    /// <summary>
    /// 获取本地列表文件的列表路径
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetListPath(FIX_TYPE type)
    {
        // Same folder rule as GetCheckPath; the list record is saved beside the check record.
        if (MonoSingleton<SDKManager>.Instance().IsQA || MonoSingleton<SDKManager>.Instance().IsTest)
        {
            return DownLoadPath + "/" + type.ToString() + "/" + "listDate";
        }
        else
        {
            string t = Define.LAUGUAGEFILE == "Language_zh" ? string.Empty : "xj";
            return DownLoadPath + "/" + t + type.ToString() + "/" + "listDate";
        }
    }
    /// <summary>
    /// 获取本地数据文件存放地址
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetDataPath(FIX_TYPE type)
    {
        // The trailing slash lets list paths be appended directly when building file locations.
        if (MonoSingleton<SDKManager>.Instance().IsQA || MonoSingleton<SDKManager>.Instance().IsTest)
        {
            return DownLoadPath + "/" + type.ToString() + "/" + "Data/";
        }
        else
        {
            string t = Define.LAUGUAGEFILE == "Language_zh" ? string.Empty : "xj";
            return DownLoadPath + "/" + t + type.ToString() + "/" + "Data/";
        }
    }

    /// <summary>
    ///  获取网络地址
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetDownLoadURL(FIX_TYPE type)
    {
        // As a side effect this sets the progress label text by language, so it must run (through
        // the HotFixData constructor) before DownList formats progress.
        downLoadLoadStr = Define.LAUGUAGEFILE == "Language_zh" ? "资源加载中 {0:F}M/{1:F}M" : "download {0:F}M/{1:F}M";
        if (MonoSingleton<SDKManager>.Instance().IsQA || MonoSingleton<SDKManager>.Instance().IsTest)
        {
            // The language slot is 0 for Language_zh and 1 otherwise. Non-QA builds always send 0
            // and carry the language in the type prefix instead.
            return string.Format("{0}/update/{1}/{2}/{3}/V2.0.19/null?{4}", Define.HOTFIX_WEB, type.ToString(), "android", Define.LAUGUAGEFILE == "Language_zh" ? 0 : 1 , Clock.TIMERequestId);
        }
        else
        {
            string t = Define.LAUGUAGEFILE == "Language_zh" ? string.Empty : "xj";
            return (Define.HOTFIX_WEB + "/update/" + t + type.ToString() + "/android/" + 0 + "/V2.0.19/null?" + Clock.TIMERequestId);
        }
    }

    /// <summary>
    /// 是否检查过这种热更类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool CheckIsDown(FIX_TYPE type)
    {
        if (!checkFixOver.ContainsKey(type))
        {
            return false;
        }
        return checkFixOver[type];
    }

    static bool CheckIsDownThisTime(FIX_TYPE type)
    {
        if (!alreadyCheckThisTime.ContainsKey(type))
        {
            return false;
        }
        return alreadyCheckThisTime[type];
    }

    #endregion

    #region 内部动态方法

    [HideInInspector]
    private Action FinishDeleg;
    [HideInInspector]
    private Action RealFinish;//真实完成委托

    private HotFixFileNameCheck HotFixFileNameCheck;//过滤哪些文件
    /// <summary>
    /// Cleared by any failed request and set to true again when all listed bytes are written.
    /// CheckHotFixOver uses it to choose between saving records and DownLoadFail.
    /// </summary>
    private bool m_fixSuccess = true;
    UILoadScene m_loadScene;
    bool m_hasLoadSecen;
    bool m_clearOld;
    bool m_mustVic;
    /// <summary>
    /// totalLength is the sum of listed sizes to fetch and curLength the running sum of finished
    /// files. Completion is detected when curLength reaches totalLength, not by counting received
    /// bytes.
    /// </summary>
    ulong totalLength = 0;
    ulong curLength = 0;
    /// <summary>
    /// Shared retry budget. The check, the list and every file request each spend one on error.
    /// With tryTime 3, three failed requests anywhere in the run are retried, and the next attempt
    /// after that fails the whole run.
    /// </summary>
    int m_mainTryTimes = 0;
    FIX_TYPE curType;
    HotFixData m_hotFixData;//热更新数据
    string m_localCheckFile;//本地检查文件
    #endregion

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void CheckAndDownLoad(FIX_TYPE type, bool clearOld = false, bool loadScene = false, bool mustVic = false, int tryTime = 1, HotFixFileNameCheck hotfixFileNameCheck = null, Action finishDeleg = null, string localcheckfile = null)
    {
        m_fixSuccess = true;
        m_mainTryTimes = tryTime;
        m_hasLoadSecen = loadScene;
        m_clearOld = clearOld;
        m_mustVic = mustVic;
        curLength = 0;
        curType = type;
        m_localCheckFile = localcheckfile;
        if (finishDeleg != null)
        {
            // Added with +=. DoFinishDeleg invokes it and then sets it to null, so later calls of
            // DoFinishDeleg find nothing to run.
            FinishDeleg += finishDeleg;
        }

        if (hotfixFileNameCheck != null)
        {
            HotFixFileNameCheck = hotfixFileNameCheck;
        }

        NGUIDebug.Log("Start Check HotFix Type is:" + type.ToString());

        m_hotFixData = new HotFixData(type);
        // The type counts as not done until a later step sets this to true.
        checkFixOver[curType] = false;
        StartCoroutine(DownCheck());
    }

    /// <summary>
    /// Ends the run. It shows the reason in Debug or Alpha builds, marks the type not done and
    /// destroys the host object. Unless mustVic is set, the finish callback still runs so the game
    /// continues with the files it has. With mustVic the player only gets a one-button pop whose
    /// callback quits the application, except in Cptest builds.
    /// </summary>
    private void DownLoadFail(string s)
    {
        if (Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(s + " " + curType.ToString());
        }
        m_fixSuccess = false;
        checkFixOver[curType] = false;
        DestroyImmediate(gameObject);
        if (!m_mustVic)
        {
            DoFinishDeleg();
        }
        else
        {
            PopObj pop;
            pop = new PopObj();
            pop.Type = PopType.Button1PopView;
            pop.TextKey = s;
            pop.CallBack = delegate
            {
                if (Define.VERSION_TYPE != VersionType.Cptest)
                {
                    Application.Quit();
                }
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        }
    }

    /// <summary>
    /// Fetches the remote check record. On error it waits one second, spends one retry and restarts
    /// itself as a new coroutine.
    /// </summary>
    IEnumerator DownCheck()
    {
        if (m_mainTryTimes > 0)
        {
            WWW www = new WWW(m_hotFixData.CheckURL);
            NGUIDebug.Log("CheckListFromNetURL:" + m_hotFixData.CheckURL);
            yield return www;

            if (www.error != null)
            {
                m_mainTryTimes--;
                m_fixSuccess = false;
                NGUIDebug.Log("@ERROR <color=red>DownCheck:" + www.error + " m_tryTimes:" + m_mainTryTimes + "</color>");
                yield return new WaitForSeconds(1f);
                StartCoroutine(DownCheck());
            }
            else
            {
                // A missing saved record parses to empty fields, so any non-empty remote record
                // then counts as an update.
                string localstr = "{}";
                if (File.Exists(m_hotFixData.CheckPath))
                {
                    using (StreamReader stream = new StreamReader(m_hotFixData.CheckPath))
                    {
                        localstr = stream.ReadToEnd();
                        stream.Dispose();
                        stream.Close();
                    }
                }
                NGUIDebug.Log("LocalCheckData:" + localstr);
                NGUIDebug.Log("NetCheckData" + www.text + " CheckDataUrl:" + m_hotFixData.CheckURL);
                // CheckCode has already started DownList when it returns false, but that coroutine
                // pauses on its request. This check-file writer is therefore added to RealFinish
                // before DownList adds the list writer, and it runs first.
                if (!CheckCode(new UpdateCheck(localstr), new UpdateCheck(www.text)))
                {
                    RealFinish += delegate
                    {
                        if (Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Down Load Success " + curType.ToString());
                        }
                        DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(m_hotFixData.CheckPath));
                        if (!info.Exists)
                        {
                            info.Create();
                        }
                        using (FileStream stream = new FileStream(m_hotFixData.CheckPath, FileMode.Create))
                        {
                            stream.Write(www.bytes, 0, www.bytes.Length);
                            stream.Flush();
                            stream.Dispose();
                            stream.Close();
                            NGUIDebug.Log("Congratulations!HotFix Compleate,Write Local Check Path Success!");
                        }
                        checkFixOver[curType] = true;
                        DestroyImmediate(gameObject);
                    };
                }
                else
                {
                    // Nothing to update: the callback runs and the type counts as done, but the
                    // saved check record is not rewritten.
                    m_fixSuccess = false;
                    DoFinishDeleg();
                    checkFixOver[curType] = true;
                    DestroyImmediate(gameObject);
                }
            }
        }
        else
        {
            DownLoadFail(Localization.Get("TEXT_HOTFIX_CHECK_VERSION_FAIL"));
        }
    }

    /// <summary>
    /// Arguments are megabytes, and {0:F} prints two decimals. GetDownLoadURL replaces this with
    /// the Language_zh or English form.
    /// </summary>
    static string downLoadLoadStr = "资源加载中 {0:F}M/{1:F}M";


    /// <summary>
    /// //对比check
    /// </summary>
    /// <param name="localCK"></param>
    /// <param name="realCk"></param>
    /// <returns>返回true是不需要重新下载 false是需要重新下载</returns>
    bool CheckCode(UpdateCheck localCK, UpdateCheck realCk)
    {
        // Records match on timestamp and hash only. A remote record that failed to parse or lacks
        // a field is treated as no update rather than as an error.
        if (localCK.Equals(realCk) || realCk.IsEmpty)
        {
            NGUIDebug.Log("CheckEnd:No Need To HotFix");
            return true;
        }
        else
        {
            NGUIDebug.Log("CheckEnd:Need To HotFix");

            // With clearOld the data files are removed before the list is read, so
            // CaculateTotalSize finds no files on disk and every entry not marked local is fetched
            // again.
            if (m_clearOld)
            {
                DeleteFolder(m_hotFixData.DataPath);
            }

            StartCoroutine(DownList(realCk.url));
            return false;
        }
    }

    /// <summary>
    /// Empties dir recursively, clearing the read-only flag before deleting each file; dir itself
    /// is left in place.
    /// </summary>
    void DeleteFolder(string dir)
    {
        if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
        {
            foreach (string d in Directory.GetFileSystemEntries(dir))
            {
                if (File.Exists(d))
                {
                    FileInfo fi = new FileInfo(d);
                    if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fi.Attributes = FileAttributes.Normal;
                    File.Delete(d); //直接删除其中的文件  
                }
                else
                {
                    DirectoryInfo d1 = new DirectoryInfo(d);
                    // Subfolders are emptied first because Directory.Delete without the recursive
                    // flag only removes empty folders.
                    if (d1.GetFileSystemInfos().Length != 0)
                    {
                        DeleteFolder(d1.FullName); ////递归删除子文件夹
                    }
                    Directory.Delete(d);
                }
            }
        }
    }

    IEnumerator DownList(string listDownLoadurl)
    {
        if (m_mainTryTimes > 0)
        {
            WWW www = new WWW(listDownLoadurl);
            yield return www;//下载check

            if (www.error != null)
            {
                m_mainTryTimes--;
                m_fixSuccess = false;
                yield return new WaitForSeconds(1f);
                NGUIDebug.Log("@ERROR DownList:<color=red>" + www.error + "  " + listDownLoadurl + "</color>");
                StartCoroutine(DownList(listDownLoadurl));
            }
            else
            {
                string localstr = "[]";
                if (File.Exists(m_hotFixData.ListPath))
                {
                    using (StreamReader stream = new StreamReader(m_hotFixData.ListPath))
                    {
                        localstr = stream.ReadToEnd();
                        stream.Dispose();
                        stream.Close();
                    }
                }

                // A bundled list named by m_localCheckFile is loaded from Resources and marked
                // local, then the saved list is laid over it. Entries that came from the bundle
                // keep local = true even when the saved list updates them, so they are not
                // downloaded while their size and hash still match.
                string localCheckFliestr = "[]";

                if (!string.IsNullOrEmpty(m_localCheckFile))
                {
                    localCheckFliestr = Resources.Load<TextAsset>(m_localCheckFile).text;
                }

                PathList localPathList;
                if (!string.IsNullOrEmpty(localCheckFliestr) && !localCheckFliestr.Equals("[]"))
                {
                    localPathList = PathList.AnyasicPathList(localCheckFliestr, true);
                    localPathList.AddNewPathList(localstr);
                }
                else
                {
                    localPathList = PathList.AnyasicPathList(localstr);
                }


                PathList realPathlist = PathList.AnyasicPathList(www.text);
                totalLength = CaculateTotalSize(localPathList, realPathlist);
                NGUIDebug.Log("Tolal Lenth To DownLoad:" + totalLength);

                // The list writer is queued before the zero check, so the new list is saved even
                // when every file is already present.
                RealFinish += delegate
                {
                    DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(m_hotFixData.ListPath));
                    if (!info.Exists)
                    {
                        info.Create();
                    }
                    using (FileStream stream = new FileStream(m_hotFixData.ListPath, FileMode.Create))
                    {
                        stream.Write(www.bytes, 0, www.bytes.Length);
                        stream.Flush();
                        stream.Dispose();
                        stream.Close();
                        NGUIDebug.Log("DownLoad All Files,Write Local List Path Success!");
                    }
                };

                // Nothing to fetch, so the run finishes at once through CheckHotFixOver with
                // success.
                if (totalLength <= 0)
                {
                    NGUIDebug.Log("zero files need to reDownLoad");
                    m_fixSuccess = true;
                    CheckHotFixOver();
                    yield break;
                }

                if (m_hasLoadSecen)
                {
                    m_loadScene = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>();
                    // Starts the progress display at 0; a total of 5242880 bytes shows
                    // 0.00M/5.00M.
                    m_loadScene.SetPress(0, string.Format(downLoadLoadStr, 0, (float)totalLength / (1024 * 1024)));
                }

                StartCoroutine(DownLoad(localPathList, realPathlist));
            }
        }
        else
        {
            DownLoadFail("TEXT_HOTFIX_CHECK_LIST_FAIL");
        }
    }

    /// <summary>
    ///计算总共的文件大小
    /// </summary>
    /// <param name="localPathList"></param>
    /// <param name="realPathList"></param>
    /// <returns></returns>
    ulong CaculateTotalSize(PathList LocalPathList, PathList realPathList)
    {
        // A remote entry is skipped when the local list has the same size and hash for that path
        // and the entry is bundled (local) or its file exists under DataPath. It is also skipped
        // when HotFixFileNameCheck returns true for the path. Example: a 2048-byte entry whose
        // hash matches and whose file exists adds 0; a changed hash adds 2048.
        ulong size = 0;
        foreach (KeyValuePair<string, PathSingleList> item in realPathList.pathDic)
        {
            FileInfo fi = new FileInfo(m_hotFixData.DataPath + item.Key);
            if (LocalPathList.pathDic.ContainsKey(item.Key) && item.Value.Equals(LocalPathList.pathDic[item.Key]))//检索到storage有这个文件
            {
                if (LocalPathList.pathDic[item.Key].local || fi.Exists)//检测到文件已经存在了
                {
                    continue;
                }
            }
            if (HotFixFileNameCheck != null && HotFixFileNameCheck(item.Key))//被过滤
            {
                continue;
            }

            size += item.Value.size;
        }
        return size;
    }

    IEnumerator DownLoad(PathList LocalPathList, PathList realPathList)
    {
        // These skip rules must stay identical to CaculateTotalSize, since completion is detected
        // by the summed sizes reaching the total computed there.
        int index = 0;
        foreach (KeyValuePair<string, PathSingleList> item in realPathList.pathDic)
        {
            FileInfo fi = new FileInfo(m_hotFixData.DataPath + item.Key);
            if (LocalPathList.pathDic.ContainsKey(item.Key) && item.Value.Equals(LocalPathList.pathDic[item.Key]))//检索到storage有这个文件
            {
                if (LocalPathList.pathDic[item.Key].local || fi.Exists)//检测到文件已经存在了
                {
                    NGUIDebug.Log("Already Exist:" + m_hotFixData.DataPath + item.Key);
                    continue;
                }
            }
            if (HotFixFileNameCheck != null && HotFixFileNameCheck(item.Key))//被过滤
            {
                NGUIDebug.Log("Wrong File:" + m_hotFixData.DataPath + item.Key);
                continue;
            }

            index++;
            // Every tenth started file waits one frame, spreading request starts over frames; the
            // downloads themselves run concurrently.
            if (index % 10 == 0)
            {
                yield return null;
            }

            StartCoroutine(DownLoadSingle(item.Value.url, item.Key, item.Value.size));
        }
    }

    void DoFinishDeleg()
    {
        if (FinishDeleg != null)
        {
            FinishDeleg();
            FinishDeleg = null;
        }
    }

    void DoRealFinishDeleg()
    {
        if (RealFinish != null)
        {
            RealFinish();
            RealFinish = null;
        }
    }

    /// <summary>
    /// The caller's callback runs before the records are saved. On failure DownLoadFail is reached
    /// with the callback already cleared, so it does not run twice.
    /// </summary>
    void CheckHotFixOver()
    {
        DoFinishDeleg();

        if (m_fixSuccess)
        {
            DoRealFinishDeleg();
        }
        else
        {
            DownLoadFail("TEXT_HOTFIX_DOWNLODA_FAIL");
        }
    }

    /// <summary>
    /// Each retry starts a new coroutine for the same file and spends from the shared budget.
    /// </summary>
    IEnumerator DownLoadSingle(string url, string filePath, ulong size)
    {
        if (m_mainTryTimes > 0)
        {
            WWW www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                m_mainTryTimes--;
                m_fixSuccess = false;
                yield return new WaitForSeconds(1f);
                NGUIDebug.Log("@ERROR:<color=red>" + www.url + "\n" + www.error + "\n" + m_hotFixData.DataPath + Path.GetDirectoryName(filePath) + "</color>");
                StartCoroutine(DownLoadSingle(url, filePath, size));
            }
            else
            {
                NGUIDebug.Log("Start DownLoad:" + m_hotFixData.DataPath + filePath);
                DirectoryInfo info = new DirectoryInfo(m_hotFixData.DataPath + Path.GetDirectoryName(filePath));
                if (!info.Exists)
                {
                    info.Create();
                }
                FileStream stream = new FileStream(m_hotFixData.DataPath + filePath, FileMode.Create);
                stream.Write(www.bytes, 0, www.bytes.Length);
                stream.Flush();
                stream.Dispose();
                stream.Close();
                // Progress adds the size from the list, not the received byte count.
                curLength += size;
                if (m_hasLoadSecen) m_loadScene.SetPress((float)curLength / totalLength, string.Format(downLoadLoadStr, (float)curLength / (1024 * 1024), (float)totalLength / (1024 * 1024)));
                if (curLength >= totalLength)
                {
                    // Success is set again here even if earlier requests failed and were retried.
                    m_fixSuccess = true;
                    CheckHotFixOver();
                }
            }
        }
        else
        {
            DownLoadFail("TEXT_HOTFIX_DOWNLODA_FAIL");
        }
    }

}

/// <summary>
/// Holds a parsed check record. Unparsable text leaves all three fields empty, which IsEmpty
/// reports.
/// </summary>
public class UpdateCheck : IEquatable<UpdateCheck>
{
    public string timestamp = string.Empty;
    public string url = string.Empty;
    public string hash = string.Empty;
    public UpdateCheck(string str)
    {
        try
        {
            SimpleJson.JsonObject json = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(str);
            timestamp = Utils.GetString(json, "timestamp");
            url = Utils.GetString(json, "url");
            hash = Utils.GetString(json, "hash");
        }
        catch
        {
            timestamp = string.Empty;
            url = string.Empty;
            hash = string.Empty;
        }
    }
    //是否为空
    public bool IsEmpty { get { return string.IsNullOrEmpty(timestamp) || string.IsNullOrEmpty(url) || string.IsNullOrEmpty(hash); } }



    /// <summary>
    /// url is left out of the comparison, so a record whose only change is its url is not treated
    /// as an update.
    /// </summary>
    public bool Equals(UpdateCheck other)
    {
        return timestamp == other.timestamp && hash == other.hash;
    }
}

public class PathSingleList : IEquatable<PathSingleList>
{
    public string path = string.Empty;
    public string hash = string.Empty;
    public string url = string.Empty;
    public string timestamp = string.Empty;
    public ulong size = 0;//文件总大小
    public bool local;
    public PathSingleList()
    {

    }

    /// <summary>
    /// Files compare by size and hash; url and timestamp are ignored.
    /// </summary>
    public bool Equals(PathSingleList other)
    {
        return size == other.size && hash == other.hash;
    }
}

public class PathList
{
    public Dictionary<string, PathSingleList> pathDic = new Dictionary<string, PathSingleList>();
    public ulong totalSize = 0;


    /// <summary>
    /// Each array element is turned back into text and parsed as an object. Entries are keyed by
    /// path and all receive the same local flag.
    /// </summary>
    public static PathList AnyasicPathList(string str, bool islocal = false)
    {
        PathList pathList = new PathList();
        SimpleJson.JsonArray pathArray = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonArray>(str);
        foreach (object item in pathArray)
        {
            SimpleJson.JsonObject pathObj = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(item.ToString());
            var name = Utils.GetString(pathObj, "path");
            pathList.pathDic[name] = new PathSingleList
            {
                path = name,
                hash = Utils.GetString(pathObj, "hash"),
                url = Utils.GetString(pathObj, "url"),
                timestamp = Utils.GetString(pathObj, "timestamp"),
                size = Utils.GetULong(pathObj, "size"),
                local = islocal,
            };
            pathList.totalSize += Utils.GetULong(pathObj, "size");
        }

        return pathList;
    }

    public PathList AddNewPathList(string str)
    {
        SimpleJson.JsonArray pathArray = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonArray>(str);
        foreach (object item in pathArray)
        {
            SimpleJson.JsonObject pathObj = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(item.ToString());
            var name = Utils.GetString(pathObj, "path");

            // Existing entries are updated in place and keep the local flag they came with. The
            // old size is taken out of totalSize and the new one is added below, so totalSize
            // stays the sum of entry sizes.
            if (pathDic.ContainsKey(name))
            {
                totalSize -= pathDic[name].size;
                pathDic[name].path = name;
                pathDic[name].hash = Utils.GetString(pathObj, "hash");
                pathDic[name].url = Utils.GetString(pathObj, "url");
                pathDic[name].timestamp = Utils.GetString(pathObj, "timestamp");
                pathDic[name].size = Utils.GetULong(pathObj, "size");
            }
            else
            {
                pathDic[name] = new PathSingleList
                {
                    path = name,
                    hash = Utils.GetString(pathObj, "hash"),
                    url = Utils.GetString(pathObj, "url"),
                    timestamp = Utils.GetString(pathObj, "timestamp"),
                    size = Utils.GetULong(pathObj, "size"),
                };
            }
            totalSize += Utils.GetULong(pathObj, "size");
        }

        return this;
    }
}
