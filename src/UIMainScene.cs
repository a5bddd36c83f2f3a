/*
 * Loads the main lobby scene. The base class starts LoadingResources, which builds the lobby UI,
 * marks loading ready and then decides what to open from static state that other code sets before
 * the scene loads. BackFromAnotherGame picks the branch and is reset to Room_Max afterwards, and
 * GuidType, ForceQuitType and ForceQuitRoomType feed the bankrupt and forced-quit branches. Many
 * follow-up pop-ups are registered through UIActionBase.AddAction rather than created directly, in
 * the order the checks run.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class UIMainScene : UIPreLoadScene
{
    public static bool IsNovice;
    public static GuideGetAwardType GuidType;
    /// <summary>
    /// Defaults to Room_Max, the branch that runs the verified-info and pop-up sequence.
    /// LoadingResources sets it back to Room_Max after dispatching.
    /// </summary>
    public static GameType BackFromAnotherGame = GameType.Room_Max;
    public static QuitRoomType ForceQuitType;
    /// <summary>
    /// Only 1100 and 1070 are acted on in OnRoomForceQuit, which also resets this to 0.
    /// </summary>
    public static int ForceQuitRoomType; //强制退出的房间
    private static Action<JsonObject> jsonCallback;

    protected override void Awake()
    {
        base.Awake();
        // base.Awake has already started LoadingResources, which runs synchronously up to its
        // first yield. So the music and game manager calls there happen before this loading
        // texture and logo are set.
        UITexture component = base.transform.Find("PanelLoading/Texture").GetComponent<UITexture>();
        component.mainTexture = Resources.Load<Texture2D>(MonoSingleton<UIMgr>.Instance().GetHpLoadTex());
        Transform trans = base.transform.Find("PanelLoading/Logo");
        Transform transform2 = base.transform.Find("PanelLoading/LogoLeft");
        // When HpName is 1 only LogoLeft is shown; otherwise only Logo is shown.
        if ((Define.HpName == 1))
        {
            Utils.SetActive<Transform>(trans, false);
            Utils.SetActive<Transform>(transform2, true);

        }
        else
        {
            Utils.SetActive<Transform>(trans, true);
            Utils.SetActive<Transform>(transform2, false);
        }
    }


    protected override IEnumerator LoadingResources()
    {
        // Captured once. The Room_Max callbacks below use this reference for the reward checks but
        // re-read GameMgr.Self for level, exp, VIP and UserPanTimes.
        Player player = Singleton<GameMgr>.Instance().Self;
        MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_DENGLU, true);
        TimeDebug.Log("已经进入游戏主场景，开始加载一些必须的预制件，时间：{0}");

        MonoSingleton<UIMgr>.Instance().ShowGameManager();
        // Each UI step is followed by an end-of-frame wait, so creation is spread over frames
        // while the base class's loading bar advances each frame.
        yield return new WaitForEndOfFrame();
        MonoSingleton<UIMgr>.Instance().CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1"));
        yield return new WaitForEndOfFrame();

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAOMADENG);
        yield return new WaitForEndOfFrame();

        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.LOADINGWAIT);
        yield return new WaitForEndOfFrame();

        // 预加载主界面锻造相关
        PreLoad();
        yield return new WaitForEndOfFrame();

        // Lets the base class's bar run to 1 and remove the loading panel on later frames.
        isLoadingReady = true;
        TimeDebug.Log("完全进入，时间：{0}");

        // This build type skips all return handling. It closes the announcement, requests a quick
        // start and leaves the coroutine before BackFromAnotherGame is reset and before the
        // FishKing and guide calls at the end.
        if (Define.VERSION_TYPE == VersionType.Cptest)
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.NEWANNOUNCEMENT);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Room_Quickstart, true);
            yield break;
        }
        switch (BackFromAnotherGame)
        {
            case GameType.None:
                break;
            case GameType.Major_Room:
            case GameType.Pop_Room:
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISELECTGAMES);
                break;
            case GameType.Regular_Room:
                // Taken only for a novice whose player exists, has GetReward other than 1 and has
                // a positive level. For that player the five-bill, small-gift and turntable steps
                // are registered instead of re-entering the room; in every other case the room
                // entry is requested again.
                if (IsNovice && !((player == null) || (player.GetReward == 1) || (player.Level <= 0)) && (Define.VERSION_TYPE != VersionType.Cptest))
                {
                    UIActionBase.ClearAction();
                    MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillPop();
                    MonoSingleton<UIPopSeriesMgr>.Instance().ProcessSmallGiftPop();
                    UIActionBase.AddAction(delegate
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UITURNTABLE);
                    });
                    MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillGuideLast();
                }
                else
                {
                    MonoSingleton<NetMgr>.Instance().RequestEnterRoom(BackFromAnotherGame);
                }
                break;
            case GameType.Boss_room:
            case GameType.Prize_Room:
            case GameType.Free_Room:
                MonoSingleton<NetMgr>.Instance().RequestEnterRoom(BackFromAnotherGame);
                break;
            case GameType.DragonNest_Room:
                Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestList, true);
                break;
            case GameType.Nuclear_War:
                Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1070);
                break;
            case GameType.CashCow_Room:
                Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1100);
                break;
            case GameType.Room_Max:
                // A pending fishing-hall request takes priority. The flag is cleared before
                // opening so it fires once, and the verified-info sequence is skipped.
                if (MonoSingleton<SceneLoadManager>.Instance().IsOpenFishingUI)
                {
                    MonoSingleton<SceneLoadManager>.Instance().IsOpenFishingUI = false;
                    OpenFishingUIAfterMainScene();
                    break;
                }
                // The rest of the lobby sequence is passed as the callback to GetVerifiedInfo, so
                // it runs only when the SDK manager invokes it.
                MonoSingleton<SDKManager>.Instance().GetVerifiedInfo(delegate ()
                {
                    // A fresh account (level at most 1, no exp, no VIP) with the novice switch on
                    // gets only the novice award, and IsNovice is set. IsNovice later makes a
                    // Regular_Room return take the novice branch. Every other account goes through
                    // the pop-up sequence below.
                    if (Singleton<VersionSwitch>.Instance().ShowNoviceAward && ((Singleton<GameMgr>.Instance().Self.Level <= 1) && (Singleton<GameMgr>.Instance().Self.Exp <= 0)) && ((Singleton<GameMgr>.Instance().Self.VIP <= 0)))
                    {
                        IsNovice = true;
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINOVICEAWARD);
                    }
                    else
                    {
                        UIActionBase.ClearAction();
                        MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillPop();
                        MonoSingleton<UIPopSeriesMgr>.Instance().ProcessSmallGiftPop();
                        MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillGuideLast();
                        JsonObject annouceJson = MonoSingleton<NetMgr>.Instance().AnnouceJson;
                        // The announcement is registered only when the switch is on and the
                        // server's announcement JSON has at least one entry.
                        if (Singleton<VersionSwitch>.Instance().ShowAnnoucement && (annouceJson != null) && (annouceJson.Count > 0))
                        {
                            UIActionBase.AddAction(delegate
                            {
                                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWANNOUNCEMENT).GetComponent<UINewAnnouncement>().InitView(false);
                            });
                        }
                        // The activity view is registered only if the hot-fix active data path has
                        // a source folder containing at least one file.
                        string dataPath = HotFix.GetDataPath(FIX_TYPE.active) + "source";
                        if (Directory.Exists(dataPath) && (Directory.GetFiles(dataPath).Length > 0))
                        {
                            UIActionBase.AddAction(delegate
                            {
                                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIACTIVITYSHOW);
                            });
                        }
                        // With UserPanTimes at 0 the daily sign task is registered, otherwise the
                        // turntable. Either is registered only for an existing player with
                        // GetReward not 1 and level above 0.
                        if (Singleton<GameMgr>.Instance().Self.UserPanTimes == 0)
                        {
                            if ((player != null) && (player.GetReward != 1) && (player.Level > 0))
                            {
                                UIActionBase.AddAction(delegate
                                {
                                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.DAILYSIGNTASK);
                                });
                            }
                        }
                        else if ((player != null) && (player.GetReward != 1) && (player.Level > 0))
                        {
                            UIActionBase.AddAction(delegate
                            {
                                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UITURNTABLE);
                            });
                        }
                        // The GM message fetch, the auto GM message, the authentication check and
                        // the tomorrow-award check run inside this request's callback in both
                        // branches. So they are registered after the recharge entry whenever that
                        // entry is added.
                        JsonObject objs = new JsonObject();
                        objs["type"] = 1;
                        objs["getDay"] = 0;
                        Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(objs, delegate (GetNewPlayAccRechangeInfo res)
                        {
                            // A null response still runs the common follow-ups, just without the
                            // recharge entry.
                            if (res == null)
                            {
                                getGMMessage();
                                MonoSingleton<NetMgr>.Instance().OnGetAutoGmMessage();
                                if (Singleton<AccountMgr>.Instance().AuthenType == AccountMgr.Authen_Type.uncheck) //处在防沉迷审核中
                                {
                                    UIActionBase.AddAction(delegate
                                    {
                                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAUTHENTICATION);
                                    });
                                }
                                // Registered only when the tomorrow award exists, is flagged to
                                // show and has CANGET status.
                                if(Singleton<UITommorrowMgr>.Instance().mTommorrowAward != null && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.IsShow && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.CANGET)
                                {
                                    UIActionBase.AddAction(delegate
                                    {
                                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UITOMORROW).GetComponent<UITomorrowAward>().Init(UITomorrowAward.INIT_TYPE.SHOW_AWARD);
                                    });
                                }
                            }
                            else
                            {
                                if ((res.result == 0) && (res.newPlayAccRechangeInfo.isFinish != 3) && (res.newPlayAccRechangeInfo.isFinish != 2)) //没领完
                                {
                                    UIActionBase.AddAction(delegate
                                    {
                                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_NewPlayAccRechange, res);
                                    });
                                }
                                getGMMessage();
                                MonoSingleton<NetMgr>.Instance().OnGetAutoGmMessage();
                                if (Singleton<AccountMgr>.Instance().AuthenType == AccountMgr.Authen_Type.uncheck) //处在防沉迷审核中
                                {
                                    UIActionBase.AddAction(delegate
                                    {
                                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAUTHENTICATION);
                                    });
                                }
                                if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward != null && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.IsShow && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.CANGET)
                                {
                                    UIActionBase.AddAction(delegate
                                    {
                                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UITOMORROW).GetComponent<UITomorrowAward>().Init(UITomorrowAward.INIT_TYPE.SHOW_AWARD);
                                    });
                                }
                            }
                        });
                    }
                });
                break;
            case GameType.Room_Bankrupt:
                OnGuideGetAward();
                break;
            case GameType.Room_ForceQuit:
                OnRoomForceQuit();
                break;
        }
        // Reset so that the next load which sets nothing else takes the Room_Max path.
        BackFromAnotherGame = GameType.Room_Max;
        Singleton<FishKingMgr>.Instance().GetNextTime();
        Singleton<GuideMgr>.Instance().GetGuideStatus();
    }

    private void getGMMessage()
    {
        // On result 0 with isleft true, registers the SKYFAILBOON view with the message and stores
        // it as CurrentMesInfo. With isleft false it returns and leaves CurrentMesInfo unchanged.
        // Any other result is ignored.
        JsonObject obj1 = new JsonObject();
        obj1["type"] = 1;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGMMessage, obj1, delegate (JsonObject js) {
            GetGMMessageInfo info1 = new GetGMMessageInfo(js);
            if (info1.result == 0)
            {
                if (!info1.gmMessageInfo.isleft)
                {
                    return;
                }
                UIActionBase.AddAction(delegate
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SKYFAILBOON).GetComponent<UISkyFailBoon>().initView(info1.gmMessageInfo, true, false);
                });
                Singleton<GMMessageMgr>.Instance().CurrentMesInfo=info1.gmMessageInfo;
            }
        }, true, true, string.Empty, null, 60f);
    }

    // 破产补助返回
    private void OnGuideGetAward()
    {
        // Opens the target matching the guide type set before the scene load. NONE or any unlisted
        // value opens nothing.
        switch (GuidType)
        {
            case GuideGetAwardType.TURNTABLE:
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UITURNTABLE);
                break;
            case GuideGetAwardType.DAILYSIGN:
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.DAILYSIGNTASK);
                break;
            case GuideGetAwardType.LUCKYPACKET:
                Utils.Notify(UIGameMsgType.UINotify_LuckyPacketView_Toggle, true);
                break;
            case GuideGetAwardType.MISSION:
                Utils.Notify(UIGameMsgType.UINotify_Mission_View, true);
                break;
        }
        // Reset so that the guide destination is used only once.
        GuidType = GuideGetAwardType.NONE;
    }

    /// <summary>
    /// 强制推出房间
    /// </summary>
    private void OnRoomForceQuit()
    {
        //鱼类选桌面板
        if (ForceQuitRoomType == 1100)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1100);
        }
        else if (ForceQuitRoomType == 1070)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1070);
        }
        // Cleared after use. Values other than 1100 and 1070 only skip the table switch; the rest
        // of the cleanup still runs.
        ForceQuitRoomType = 0;

        GameMgr.Instance().ClrearList();
        GameMgr.Instance().IsPlaying = false;
        GameMgr.Instance().RoomId = int.MaxValue;
        GameMgr.Instance().TableId = int.MaxValue;
        PopObj popObj;
        popObj = new PopObj();
        popObj.Type = PopType.Button1PopView;
        // The text key follows ForceQuitType, with TEXT_QUITGAME_DEFAULT for unlisted values.
        // ForceQuitType itself is not reset here, so it keeps its value until something sets it
        // again.
        switch (ForceQuitType)
        {
            case QuitRoomType.FORCE_QUITGAME:
                popObj.TextKey = "TEXT_FORCE_QUITGAME";
                break;
            case QuitRoomType.INVITEROOM_KICKBYROOMOWNER:
                popObj.TextKey = "TEXT_INVITEROOM_KICKBYROOMOWNER";
                break;
            case QuitRoomType.INVITEROOM_EXPIRE:
                popObj.TextKey = "TEXT_INVITEROOM_EXPIRE";
                break;
            case QuitRoomType.DRAGONNESTROOM_EXPIRE:
                popObj.TextKey = "TEXT_DRAGONNESTROOM_EXPIRE";
                break;
            case QuitRoomType.DRAGONNESTROOM_CHANLLENGED:
                popObj.TextKey = "TEXT_DRAGONNESTROOM_CHANLLENGED";
                break;
                default:
                popObj.TextKey = "TEXT_QUITGAME_DEFAULT";
                break;
        }
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
    }

    /// <summary>
    /// 打开钓鱼馆
    /// </summary>
    private void OpenFishingUIAfterMainScene()
    {
        // Reads the room chosen before the main scene loaded. A null entry leaves the lobby as it
        // is.
        FishWikiMgr.RoomDesType roomtype = MonoSingleton<SceneLoadManager>.Instance().AfterMainSceneRoomtype;
        if (roomtype == null)
        {
            return;
        }
        GameType roomId = (GameType)roomtype.roomId;
        // roomDesType 1 only switches to the table-selection view for that room id. Other types
        // try to enter the room: they check the dragon-nest switch, check the room limits for
        // every other room, and open the invite-room creation view for invite rooms instead of
        // sending a request.
        if (roomtype.roomDesType == 1)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, roomtype.roomId);
        }
        else
        {
            if (roomId == GameType.DragonNest_Room && !Singleton<VersionSwitch>.Instance().OpenDragonNestRoom)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_POPS_CLOSEDRAGONNESTROOM");
                return;
            }
            if (roomId != GameType.DragonNest_Room && !Singleton<RoomMgr>.Instance().CheckRoomLimits(roomId, true))
            {
                return;
            }
            if (roomId == GameType.Inivite_Room)
            {
                MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.UIINVITEROOMCREATE, false);
                return;
            }
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(roomId);
        }
    }
}
