/*
 * Builds the fishing room behind a loading screen. LoadingResources is a coroutine that creates
 * the game manager, UI panels and pooled scene objects one step at a time, yielding between steps.
 * Once PreLoad has run, it sets isLoadingReady and asks NetMgr to enter the fish room. Awake picks
 * the loading background texture and which logo to show, and Start asks GameMgr to read the screen
 * size.
 */
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class UIFishScene : UIPreLoadScene
{
    /// <summary>
    /// Yielding after each creation spreads the work over several frames. isLoadingReady is set
    /// before EnterFishRoom is called, and only after every object here exists and PreLoad has run.
    /// </summary>
    protected override IEnumerator LoadingResources()
    {
        MonoSingleton<UIMgr>.Instance().ShowGameManager();
        yield return new WaitForEndOfFrame();

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UICHAT);
        yield return new WaitForEndOfFrame();
        // 14. shooter  玩家炮台
        GameObject go = GameObject.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.SHOOTERS)) as GameObject;
        // Each instantiated prefab is renamed to a fixed name, which drops the "(Clone)" suffix
        // Unity appends.
        go.name = "Shooters";
        // Unlike the other steps, this one waits for the next physics step instead of the end of
        // the frame.
        yield return new WaitForFixedUpdate();
        // 15. fishpool 鱼
        go = GameObject.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.FISHPOOL)) as GameObject;
        go.name = "FishPool";
        yield return new WaitForEndOfFrame();
        go = GameObject.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.FISHNETPOOLMNGR)) as GameObject;
        go.name = "FihsNetPoolMngr";
        yield return new WaitForEndOfFrame();
        // 角色移动，缩放
        go = GameObject.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.ROLLBGCHANGESCENE)) as GameObject;
        go.name = "RollBgChangeScene";
        yield return new WaitForEndOfFrame();

        // 21. 游戏中公用对像
        go = GameObject.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.GAMEUTILS)) as GameObject;
        go.name = "GameUtils";
        yield return new WaitForEndOfFrame();

        // The fish synchronising overlay is created and started for every room except id 1080.
        if (Singleton<GameMgr>.Instance().RoomId != 1080)
        {
            UISynchroningFishView view = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SYNCHRONINGFISHS).GetComponent<UISynchroningFishView>();
            view.OnSynchroning(true);
        }
        yield return new WaitForEndOfFrame();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAOMADENG);
        yield return new WaitForEndOfFrame();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINEWPLAYGUIDE).GetComponent<UINewPlayGuide>().InitAlpha();
        yield return new WaitForEndOfFrame();
        // The chat UI created near the start is destroyed here, after the other objects exist.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UICHAT);
        yield return new WaitForEndOfFrame();
        PreLoad();
        yield return new WaitForEndOfFrame();
        isLoadingReady = true;
        MonoSingleton<NetMgr>.Instance().EnterFishRoom(false);
    }

    protected override void Awake()
    {
        base.Awake();
        UITexture bgTexture = transform.Find("PanelLoading/Texture").GetComponent<UITexture>();
        // The texture path comes from GetHpLoadTex; the "as" cast leaves mainTexture null if the
        // asset is not a Texture2D.
        bgTexture.mainTexture = Resources.Load(MonoSingleton<UIMgr>.Instance().GetHpLoadTex(), typeof(Texture2D)) as Texture2D;

        Transform logo = transform.Find("PanelLoading/Logo");
        Transform logoLeft = transform.Find("PanelLoading/LogoLeft");

        // A HpName of 1 shows LogoLeft and hides Logo; any other value does the reverse.
        if (Define.HpName == 1)
        {
            Utils.SetActive(logo, false);
            Utils.SetActive(logoLeft, true);
        }
        else
        {
            Utils.SetActive(logo, true);
            Utils.SetActive(logoLeft, false);
        }
    }

    void Start()
    {
        Singleton<GameMgr>.Instance().GetScreenSize();
    }
}
