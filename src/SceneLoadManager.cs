/*
 * Loads scenes asynchronously with activation held back, so the new scene takes over only once
 * loading reaches Unity's 0.9 ready point. AsyncLoading clears clocks, the back stack and UI state
 * and runs a resource GC before starting the load. GotoNextScene then waits, activates and runs
 * the callback. LoadSceneRightNow chains both, while LoadScene only starts loading and leaves
 * activation to a later ReadyEnterNextScene call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadManager : MonoSingleton<SceneLoadManager>
{
    private AsyncOperation m_async;
    private string m_sceneName;
    private string m_preName;

    public bool isFirst = true;
    public string PreSceneName
    {
        get { return m_preName; }
    }

    public AsyncOperation GetCurAsync
    {
        get { return m_async; }
    }

    public void LoadScene(string sceneName, Action action = null)
    {
        m_sceneName = sceneName;
        StartCoroutine(AsyncLoading());
    }

    public bool LoadSceneRightNow(string sceneName, Action action = null, bool needSkip = true)
    {
        // Returns false and does nothing when the target is already the active scene.
        if (SceneManager.GetActiveScene().name == sceneName)
        {
            Debuger.Log("@Log:Already In " + sceneName);
            return false;
        }
        UIActionBase.ClearAction();
        if (needSkip)
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISKIP).GetComponent<UISkip>().Set(false);
        m_sceneName = sceneName;
        StartCoroutine(AsyncLoading());
        // Order matters: StartCoroutine runs AsyncLoading up to its first yield at once, so
        // m_async is assigned before GotoNextScene starts polling it.
        ReadyEnterNextScene(action);
        return true;
    }


    // 异步加载场景
    IEnumerator AsyncLoading()
    {
        MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ChangSceneStart, m_sceneName.ToString());
        EN_CLOCK_TYPE[] _list = { EN_CLOCK_TYPE.ROOKIE, EN_CLOCK_TYPE.GOLDFACE };
        Clock.StopAllClock(_list);
        MonoSingleton<BackEventMgr>.Instance().ClearStack();
        UIPopBase.ClearAction();
        UIPanelControllor.Clear();
        UIPopView.Count = 0;
        
        MonoSingleton<ResourceMgr>.Instance().ResoureceGC();

        // Recorded before the load so PreSceneName reports the scene being left.
        m_preName = SceneManager.GetActiveScene().name;
        m_async = SceneManager.LoadSceneAsync(m_sceneName);
        m_async.allowSceneActivation = false;
        yield return null;

    }

    public void ReadyEnterNextScene(Action action = null)
    {
        StartCoroutine(GotoNextScene(action));
    }

    IEnumerator GotoNextScene(Action action = null)
    {
        // While allowSceneActivation is false, progress stops at 0.9, so this condition marks
        // loading as done.
        yield return new WaitUntil(() => { return m_async.progress >= 0.9f; });
        FrameWork.TimeDebug.Log("完成更新检查,进入下一场景，时间：{0}");
        NGUIDebug.Log(m_sceneName + " Check Down,Start Enter Next Scene。。。。");
        m_async.allowSceneActivation = true;
        MonoSingleton<PlayerHandleGet>.Instance().UpLoad(EN_PLAYER_HANDLE_TYPE.ChangSceneSuccess, m_sceneName.ToString());
        yield return null;
        // The action runs one frame after activation is allowed.
        if (action != null)
            action();
    }
    private bool isOpenFishingUI = false;
    /// <summary>
    /// Plain state kept here for other code to set and read; this manager does not use it.
    /// </summary>
    public bool IsOpenFishingUI { get => isOpenFishingUI; set => isOpenFishingUI = value; }

    private FishWikiMgr.RoomDesType  afterMainSceneRoomtype ;
    public FishWikiMgr.RoomDesType  AfterMainSceneRoomtype { get => afterMainSceneRoomtype; set => afterMainSceneRoomtype = value; }

}
