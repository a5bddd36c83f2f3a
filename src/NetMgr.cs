/*
 * Routes every server push to the game's singleton managers and builds the client's outgoing
 * requests. NetEvents binds one handler per notify key on the Net singleton. Each handler parses
 * the JsonObject, updates state in managers such as GameMgr, FishPoolMngr and BossRoomMgr, and
 * raises UI notifications. Entering a room is a chain: RequestEnterRoom or RequestSitdown, then
 * RequestEnterRoomBack, OnRequestEnterGame, the pushed OnSitDown, and finally EnterFishRoom, which
 * reports loadSceneDone. State shared between handlers includes m_synchroning, enterRoomJson and
 * lastRoomId. Many handlers first check GameMgr.IsPlaying, so pushes that arrive after leaving a
 * room are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using FrameWork;

/// <summary>
/// Derives from MonoSingleton, so other code reaches it through
/// MonoSingleton&lt;NetMgr&gt;.Instance(). As a MonoBehaviour it can run the coroutines and the
/// named Invoke used for boss creation, the dragon nest settlement and delayed award pops.
/// </summary>
public class NetMgr : MonoSingleton<NetMgr>
{
    /// <summary>
    /// Written by OnClearFishPool from the clear-pool message, exposed read-only through FishArray,
    /// and also sent with UINotify_FishFormationComeType.
    /// </summary>
    private int m_fisharryId;                                          //鱼阵ID
    /// <summary>
    /// EnterFishRoom sets this to true and shows the fish-sync indicator. The next OnAddFishFromSv
    /// hides the indicator and sets it back to false. While it is true, a repeated EnterFishRoom
    /// does not raise the sync notification again. OnClearFishPool also sends the sync-off
    /// notification but leaves this flag unchanged.
    /// </summary>
    private bool m_synchroning = false;                                // 是否同步
    private JsonObject m_annouceJson;                                  // 公告内容
    private JsonObject m_paomadengJson;                                // 跑马灯消失
    /// <summary>
    /// Room id from the previous OnSitDown, starting at 0. When the next sit-down names the same
    /// room, OnSitDown treats it as a reconnection: it skips the loading overlay and passes true to
    /// EnterFishRoom.
    /// </summary>
    private int lastRoomId;
    /// <summary>
    /// The raw sit-down message saved by OnSitDown. EnterFishRoom uses it to refresh
    /// FishDeadActionMgr and copies its tableID, chairID and roomID into the loadSceneDone request.
    /// Nothing here resets it to null, so a later EnterFishRoom reuses the last sit-down message.
    /// </summary>
    private JsonObject enterRoomJson;
    /// <summary>
    /// shootMsg, hurtFish and hurtBossFish are long-lived payload objects. The fire and hit methods
    /// clear and refill the same instance on every call instead of allocating a new one.
    /// </summary>
    private JsonObject shootMsg = new JsonObject();
    private JsonObject hurtFish = new JsonObject();
    private JsonObject hurtBossFish = new JsonObject();

    public JsonObject AnnouceJson
    {
        get { return m_annouceJson; }
        set { m_annouceJson = value; }
    }
    public JsonObject PaoMaDengJson
    {
        get { return m_paomadengJson; }
        set { m_paomadengJson = value; }
    }

    public int FishArray
    {
        get { return m_fisharryId; }
    }

    /// <summary>
    /// Boss entries of the current fish formation, keyed by int with a FishType value.
    /// OnClearFishPool replaces it, and it is null until the first clear-pool push.
    /// </summary>
    private Dictionary<int, FrameWork.FishType> m_fishArrayCenter;     //Boss鱼阵
    public Dictionary<int, FrameWork.FishType> FishArrayBoss
    {
        get { return m_fishArrayCenter; }
    }

    /// <summary>
    /// Filled in place by the replies to both RequesInviteFriendsHomePage and
    /// RequesInviteFriendsDetail. GetInviteFriendsDetail returns this same object, so readers see
    /// each refresh without fetching it again.
    /// </summary>
    private InviteFriendsDetail m_inviteFriendsDetail = new InviteFriendsDetail();
    public InviteFriendsDetail GetInviteFriendsDetail
    {
        get { return m_inviteFriendsDetail; }
    }

    public NetMgr() { }

    #region 事件监听
    /// <summary>
    /// Binds each server notify key to its handler on the Net singleton. Call it once Net exists
    /// and before server pushes are expected. The handler names below match these bindings, so
    /// renaming a handler means updating its line here as well.
    /// </summary>
    public void NetEvents()
    {
        Net net = MonoSingleton<Net>.Instance();
        net.On(NotifyPro.ON_ADDFISH, OnAddFishFromSv);
        net.On(NotifyPro.ON_OTHERSHOOT, OnOtherPlayerFire);
        net.On(NotifyPro.ON_PlayerUseSkill, OnPlayerUseSkill);
        net.On(NotifyPro.ON_ClearFISH, OnClearFishPool);
        net.On(NotifyPro.ON_DELETEFISH, OnDeleteNomalFish);
        net.On(NotifyPro.ON_REFRESHFISH, OnRefreshFish);
        net.On(NotifyPro.ON_RageSkillFish, OnRageSkillFish);
        net.On(NotifyPro.ON_NewPlayerEnter, OnNewPlayerEnter);
        net.On(NotifyPro.ON_UserLeaveRoom, OnSomeoneQuit);
        net.On(NotifyPro.ON_SitDown, OnSitDown);
        net.On(NotifyPro.ON_RecievePlayerInfo, OnInitPlayerInfo);
        net.On(NotifyPro.ON_AdminRobot, OnAdminRobot);
        net.On(NotifyPro.ON_CreateBoss, OnCreateBoss);
        net.On(NotifyPro.ON_ShootDownBossPart, OnShootDownBossPart);
        net.On(NotifyPro.ON_CatchBossPart, OnCatchBossPart);
        net.On(NotifyPro.ON_CatchBoss, OnCacthBoss);
        net.On(NotifyPro.ON_GetBossPos, OnGetBossPos);
        net.On(NotifyPro.ON_Skill, OnBossFire);
        net.On(NotifyPro.ON_bossFled, OnBossFled);
        net.On(NotifyPro.ON_ChangeBossRoomState, OnChangeBossRoomState);
        net.On(NotifyPro.ON_ChangePrizeRoomStatus, OnChangePrizeRoomState);
        net.On(NotifyPro.ON_RefPrizeRankValue, OnRefPrizeRankValue);
        net.On(NotifyPro.ON_ChangePrizeRoomPeople, OnChangePrizeRoomPeople);
        net.On(NotifyPro.ON_NewGameStart, OnNewGameStart);
        net.On(NotifyPro.ON_GameOpenTime, OnGameOpenTime);
        net.On(NotifyPro.ON_GetGoldByShootBOSS, OnGetMoneyByShootBoss);
        net.On(NotifyPro.ON_CatchBossFish, OnCatchBossFish);
        net.On(NotifyPro.ON_GetBOSSAward, OnCalculateBossRoomAward);
        net.On(NotifyPro.ON_PrizeRoomRankPlayers, OnChangePrizeRoomRank);
        net.On(NotifyPro.ON_SysMatchTime, OnSysMatchTime);
        net.On(NotifyPro.ON_PrizeRoomLastRank, OnPrizeRoomLastRank);
        net.On(NotifyPro.ON_NotifyNewMail, OnNotifyNewMail);
        net.On(NotifyPro.ON_ModifyBag, OnModifyBag);
        net.On(NotifyPro.ON_ModifyPlayers, OnModifyPlayers);
        net.On(NotifyPro.ON_ModifyPlayersOnTable, OnModifyPlayersOnTable);
        net.On(NotifyPro.ON_ResetDailyInfo, OnResetDailyInfo);
        net.On(NotifyPro.ON_LoopMessage, OnLoop);
        net.On(NotifyPro.ON_SysChargeResult, OnSysChargeResult);
        net.On(NotifyPro.ON_RefreshMatch, OnRefreshMatch);
        net.On(NotifyPro.ON_OffLine, OnPlayerOffLine);
        net.On(NotifyPro.ON_KickByServer, OnServerKick);
        net.On(NotifyPro.ON_OtherPlayerLevelUp, OnOtherPlayerLevelUp);
        net.On(NotifyPro.ON_ChangeGold, OnChangeGold);
        net.On(NotifyPro.ON_Mission, OnMission);
        net.On(NotifyPro.ON_ResetMissionInfor, OnResetMissionInfor);
        net.On(NotifyPro.ON_RecommendChange, OnRefreshInviteFriendsView);
        net.On(NotifyPro.ON_AddAchieve, OnAddAchieve);
        net.On(NotifyPro.ON_ModAchieve, OnModAchieve);
        net.On(NotifyPro.ON_DelAchieve, OnDelAchieve);
        net.On(NotifyPro.ON_UseProps, OnUseProps);
        net.On(NotifyPro.ON_GetSpecialItem, OnGetSpecialItem);
        net.On(NotifyPro.ON_QuitGame, OnQuitGame);
        net.On(NotifyPro.ON_RefreshAwardPool, OnRefreshRankCaiJinPool);
        net.On(NotifyPro.ON_ModifyEquipment, OnModifyEquipment);
        net.On(NotifyPro.ON_RefLuckyAward, OnRefLuckyAward);
        net.On(NotifyPro.ON_SpecialOnLine, OnSpecialOnLine);
        net.On(NotifyPro.ON_SendChatMsgNew, OnSendChatMsgNew);
        net.On(NotifyPro.ON_SendPublicChatMsgNew, OnSendPublicChatMsgNew);
        net.On(NotifyPro.ON_BuyFiveHfSuccess, OnBuyFiveHfSuccess);
        net.On(NotifyPro.ON_DealLateAction, OnDealLateAction);
        net.On(NotifyPro.ON_NotifyMaintainTime, OnNotifyMaintainTime);
        net.On(NotifyPro.ON_NotifyRageSkill, OnNotifyRageSkill);
        net.On(NotifyPro.ON_TableExpire, OnTableExpire);
        net.On(NotifyPro.ON_GuildMessage, OnGuildMessage);
        net.On(NotifyPro.ON_GuildEvent, OnGuildEvent);
        net.On(NotifyPro.ON_GuildTask, OnGuildTask);
        net.On(NotifyPro.ON_MatchRoomStatus, OnMatchRoomStatus);
        net.On(NotifyPro.ON_MatchRoomSettle, OnMatchRoomSettle);
        net.On(NotifyPro.ON_ActivityTitleOnline, onActivityTitleOnline);
        net.On(NotifyPro.ON_ActivityTitleSitDown, onActivityTitleSitDown);
        net.On(NotifyPro.ON_RefresgDragonInfo, OnNestDragonInfo);
        net.On(NotifyPro.ON_NestArrowVChange, onNestArrowVChange);
        net.On(NotifyPro.ON_NestArrowRChange, onNestArrowRChange);
        net.On(NotifyPro.ON_NestSettle, onNestSettle);
        net.On(NotifyPro.ON_DragonAward, onDragonAward);
        net.On(NotifyPro.ON_NewChatMessage, OnNewChatMessage);
        net.On(NotifyPro.ON_DaySuperGiftSuc, OnDaySuperGiftSuv);
        net.On(NotifyPro.ON_NineInvite, OnNineTwInvite);
        net.On(NotifyPro.ON_NineTwStageSwitch, OnNineTwStageSwitch);
        net.On(NotifyPro.ON_DealNuclearLuckyBag, OnDealWithNuclearLuckyBag);
        net.On(NotifyPro.ON_GMMessage, onGMMessage);
        net.On(NotifyPro.ON_UpdateVersion, onUpdateVersion);
        net.On(NotifyPro.ON_GetAntiIndulgence, OnGetAntiIndulgence);
        net.On(NotifyPro.ON_PlayerInteractiveAnimation, OnPlayInteractiveAnimation);
        net.On(NotifyPro.ON_AutoNotifyGMMessage, OnGetAutoGmMessage);
        net.On(NotifyPro.ON_FreshTableList, OnFreshTableList);
        net.On(NotifyPro.ON_LuckPearlOyster, OnLuckPearlOyster);
        net.On(NotifyPro.ON_GetAwards, OnGetAwards);
        net.On(NotifyPro.ON_LuckPearlOysterState, OnLuckPearlOysterState);
        net.On(NotifyPro.ON_ClearFishBefore, OnClearFishBefore);
        net.On(NotifyPro.ON_SyncServerTime, OnSyncServerTime);
    }
    void Update()
    {
    }

    /// <summary>
    /// Runs ahead of a fish formation. It only sets CashCowMgr.FishFormStopFire; OnClearFishPool
    /// sets the same flag again for room 1100 and also starts a stop-fire timer.
    /// </summary>
    void OnClearFishBefore(JsonObject obj)
    {
        Debug.Log("要来鱼潮了，停止发炮 ");
        Singleton<CashCowMgr>.Instance().FishFormStopFire = true;
    }
    void OnSyncServerTime(JsonObject obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Sync_ServerTime, new SyncServerTime(obj));
    }
    /// <summary>
    /// Refreshes a room-select tab only when the tab on screen shows the room named in the push; a
    /// missing roomID reads as -1. The nuclear-war tab is checked first. The money-tree tab is
    /// considered only when the nuclear tab is not shown, and only for room 1100. Example: a push
    /// for room 1100 while the money-tree tab shows room 1100 raises UINotify_RefreshSelectRoom
    /// with 1100.
    /// </summary>
    void OnFreshTableList(JsonObject obj)
    {
        int roomId = Utils.GetInt(obj, "roomID", -1);
        if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.NUCLEARWARSELECTTAB))
        {
            int showRoomId = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().m_roomId;
            if (showRoomId == roomId)
            {
                Utils.Notify(UIGameMsgType.UINotify_RefreshSelectRoom, roomId);
            }
        }
        else if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.MONEYTREERSELECTTAB))
        {
            if (1100 == roomId)
            {
                // The money-tree tab is read through the same UINuclearWarSelectTab component as
                // the nuclear tab to get the room id it is showing.
                int showRoomId = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.MONEYTREERSELECTTAB).GetComponent<UINuclearWarSelectTab>().m_roomId;
                if (showRoomId == roomId)
                {
                    Utils.Notify(UIGameMsgType.UINotify_RefreshSelectRoom, roomId);
                }
            }
        }
    }
    /// <summary>
    /// 九层塔每层转化通知
    /// </summary>
    /// <param name="jo"></param>
    void OnNineTwStageSwitch(JsonObject jo)
    {
        NineTowerMgr nineTwMgr = Singleton<NineTowerMgr>.Instance();
        NGUIDebug.Log("OnNineTwStageSwitch " + jo);
        // The swim-out notification is sent before the SelfNineInfo check, so fish leave the
        // screen even when there is no local tower record.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fish_Swim_Out, null);
        if (nineTwMgr.SelfNineInfo == null)
            return;

        // A finished tower shows the MoreSuccess transition and leaves the layer fields unchanged.
        // Otherwise each field is copied from the push, with -1 for any missing key.
        nineTwMgr.SelfNineInfo.IsFinished = Utils.GetBool(jo, "isFinished");

        if (nineTwMgr.SelfNineInfo.IsFinished) //九层闯关成功
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NineTwTrans, NinePopType.MoreSuccess);
        }
        else
        {
            nineTwMgr.SelfNineInfo.CurLayer = Utils.GetInt(jo, "layer", -1);
            // The "killed" value is stored in RemainedNum. OnDeletFish later overwrites
            // RemainedNum from the "killedFish" field of hit results in room 1090.
            nineTwMgr.SelfNineInfo.RemainedNum = Utils.GetInt(jo, "killed", -1);
            nineTwMgr.SelfNineInfo.TotalNum = Utils.GetInt(jo, "total", -1);
            nineTwMgr.SelfNineInfo.CurFishType = Utils.GetInt(jo, "currentFishKind", -1);
            Utils.Notify(UIGameMsgType.UINotify_Switch_NineTwTrans, NinePopType.Success);
            Utils.Notify(UIGameMsgType.UINotify_Refresh_NewLayNineTw);
        }
    }

    /// <summary>
    /// 九层塔抽奖
    /// </summary>
    /// <param name="jo"></param>
    void OnNineTwInvite(JsonObject jo)
    {
        NGUIDebug.Log("OnNineTwInvite " + jo);
        // An invitation is shown only when RoomMgr.CheckRoomLimits allows the NineTw room kind;
        // otherwise the push is ignored.
        if (Singleton<RoomMgr>.Instance().CheckRoomLimits(GameType.NineTw_Room))
        {
            NineRoomInviteInfo roomInviteInfo = NineRoomInviteInfo.CreateFromJsonObject(jo);
            Utils.Notify(UIGameMsgType.UINotify_Switch_NineTwInvited, roomInviteInfo);
        }
    }
    /// <summary>
    /// 请求每日大礼包
    /// </summary>
    /// <param name="jo"></param>
    void OnDaySuperGiftSuv(JsonObject jo)
    {
        // The award list is nested at result.award. UIPopBase.isPlaying is set to false before the
        // award pop is created, the same sequence OnDealWithNuclearLuckyBag uses. The daily gift
        // info is then fetched again, and the refresh notification goes out only if that fetch
        // reports success.
        List<Item> itemList = Item.CreateItemListFromJson(Utils.GetJson(Utils.GetJson(jo, "result"), "award"));
        UIPopBase.isPlaying = false;
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(itemList);
        Singleton<DaySupergiftMgr>.Instance().GetDailyGiftInfo((bool IsOk) =>
        {
            if (IsOk)
            {
                Utils.Notify(UIGameMsgType.UINotify_Refresh_DailySuperGift, true);
            }
        });
    }

    void OnDealWithNuclearLuckyBag(JsonObject jo)
    {
        List<Item> itemList = Item.CreateItemListFromJson(Utils.GetJson(Utils.GetJson(jo, "result"), "award"));
        UIPopBase.isPlaying = false;
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(itemList);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_NuclearFuDai);
    }

    void OnSendPublicChatMsgNew(JsonObject jo)
    {
        Utils.Notify(UIGameMsgType.UINotify_Player_On_Chat, jo);
    }

    void OnBuyFiveHfSuccess(JsonObject jo)
    {
        
    }

    void onGMMessage(JsonObject jo)
    {
        // The push only triggers a fetch; its own content is not read. The handler asks for GM
        // messages with type 1. Only a reply with result 0 and isleft true stores the message in
        // GMMessageMgr and queues the popup through UIPopBase.AddAction.
        JsonObject jscz = new JsonObject();
        jscz["type"] = 1;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGMMessage, jscz, (js) =>
        {
            GetGMMessageInfo info = new GetGMMessageInfo(js);
            if (info.result == 0)
            {
                if (info.gmMessageInfo.isleft)
                {
                    Singleton<GMMessageMgr>.Instance().CurrentMesInfo = info.gmMessageInfo;
                    UIPopBase.AddAction(() =>
                    {
                        // The popup is created when the queued action runs, not when the reply
                        // arrives. It is shown with its cooldown display turned on.
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SKYFAILBOON).GetComponent<UISkyFailBoon>().initView(info.gmMessageInfo, isShowCD: true);
                    });

                    Singleton<GMMessageMgr>.Instance().CurrentMesInfo = info.gmMessageInfo;
                }
            }
        }, true, true, "", null, 60f);
    }

    void onUpdateVersion(JsonObject jo)
    {
        // The content string is captured by the queued action, so the update notice appears
        // whenever UIPopBase runs its queue.
        string content = Utils.GetString(jo, "content");
        UIPopBase.AddAction(() =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINOTICEUPDATA).GetComponent<UINoticeUpdata>().initView(content);
        });
    }

    void OnGetAntiIndulgence(JsonObject jo)
    {
        // Type 0, 1 and 3 each show an anti-indulgence pop whose callback logs out through
        // SDKManager. Type 2 asks the SDK for verification info with a null callback. Any other
        // value, including -1 for a missing type, does nothing.
        switch (Utils.GetInt(jo, "type", -1))
        {
            case 0:
                Singleton<AntiIndulgenceMgr>.Instance().CreatePop(AntiIndulgenceMgr.POPTYPE.TIMELIMIT, (match) =>
                {
                    MonoSingleton<SDKManager>.Instance().Logout();
                });
                break;
            case 1:
                Singleton<AntiIndulgenceMgr>.Instance().CreatePop(AntiIndulgenceMgr.POPTYPE.LONGTIME, (match) =>
                {
                    MonoSingleton<SDKManager>.Instance().Logout();
                });
                break;
            case 2:
                MonoSingleton<SDKManager>.Instance().GetVerifiedInfo(null);
                break;
            case 3:
                NGUIDebug.Log("AntiIndulgenceMgr.Instance():" + (Singleton<AntiIndulgenceMgr>.Instance() == null));
                Singleton<AntiIndulgenceMgr>.Instance().CreatePop(AntiIndulgenceMgr.POPTYPE.TOURISTLONGTIME, (match) =>
                {
                    MonoSingleton<SDKManager>.Instance().Logout();
                });
                break;
        }
    }

    void OnNewChatMessage(JsonObject obj)
    {
        // Every message from this push is marked as World channel, whatever the payload contains,
        // before ChatMgr receives it.
        Singleton<ChatMgr>.Instance().OnMsgPush(new ChatMsgData(0, obj) { Chanel = ChatChanel.World });
    }
    #endregion

    #region 龙巢事件部分
    void OnNestDragonInfo(JsonObject obj)
    {
        // Status, progress and current HP are copied into DragonNestMgr first. When StageChange is
        // 1, the transition notification is sent and ChangeDragonProgress runs. The arrow-value
        // notification is sent in every case.
        DragonNestMgr instance = Singleton<DragonNestMgr>.Instance();
        DragonInfo dragon = DragonInfo.CreateFromJsonObject(obj);
        instance.CurDragonStatus = dragon.Stastus;
        instance.CurDragonProgress = dragon.Progress;
        instance.CurStatusHp = dragon.CurHp;
        if (dragon.StageChange == 1)
        {
            Utils.Notify(UIGameMsgType.UINotify_Dragon_TransitAll);
            instance.ChangeDragonProgress();
        }
        Utils.Notify(UIGameMsgType.UINotify_NestArrow_VChange);
    }
    void onNestArrowVChange(JsonObject obj)
    {
        // Keys are chair ids as strings and values are integers. Example: {"2":150} sets
        // NestArrowValue on chair 2 to 150. Each key is parsed with Utils.TryParseInt before the
        // player lookup.
        Utils.ForEach(obj, (k, v) =>
        {
            Player p = Singleton<GameMgr>.Instance().GetPlayer(Utils.TryParseInt(k));
            p.NestArrowValue = Utils.GetInt(obj, k);
        });
    }
    void onNestArrowRChange(JsonObject obj)
    {
        // Same key layout as the arrow-value push, but each value goes into the player's
        // NestArrowRank.
        Utils.ForEach(obj, (k, v) =>
        {
            Player p = Singleton<GameMgr>.Instance().GetPlayer(Utils.TryParseInt(k));
            p.NestArrowRank = Utils.GetInt(obj, k);
        });
    }
    void onNestSettle(JsonObject obj)
    {
        NGUIDebug.Log("onNestSettle" + obj);
        DragonNestMgr instance = Singleton<DragonNestMgr>.Instance();
        if (instance.DragonNestCountInfo == null)
        {
            instance.DragonNestCountInfo = new List<DragonNestCountInfo>();
        }
        // rankRecord is parsed as an array into the ranking list, myRecord into SelfCountInfo, and
        // the owner object into OwnerAward. All three are stored before the delayed popup reads
        // them.
        instance.DragonNestCountInfo = DragonNestCountInfo.CreateListFromJsonObject(Utils.GetArray(obj, "rankRecord"));
        instance.SelfCountInfo = DragonNestCountInfo.CreateFromJsonObject(Utils.GetJson(obj, "myRecord"));
        if (instance.OwnerAward == null)
        {
            instance.OwnerAward = new List<Item>();
        }
        instance.OwnerAward = Item.CreateItemListFromJson(Utils.GetJson(obj, "owner"));
        // Unity's Invoke finds DelaySettle by its string name and calls it 3 seconds later.
        // Renaming that method without changing this string means the settlement popup never
        // opens, and the compiler does not report it.
        Invoke("DelaySettle", 3);
    }
    void DelaySettle()
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Pop, true);
    }
    void onDragonAward(JsonObject obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Update_DragonAward);
        // drainGold is read as a float into DragonNestMgr.Caijin.
        Singleton<DragonNestMgr>.Instance().Caijin = Utils.GetFloat(obj, "drainGold");

    }

    #endregion

    #region 通告中心相关
    /// <summary>
    /// 加入、退出、离开房间通告
    /// </summary>
    /// <param name="obj"></param>
    void OnMatchRoomStatus(JsonObject obj)
    {
        // The push is ignored until MatchRoomMgr holds room info; then MatchRoomInfo.ChangeStatus
        // derives the new status from the message.
        if (Singleton<MatchRoomMgr>.Instance().RoomInfo == null)
            return;
        Singleton<MatchRoomMgr>.Instance().RoomInfo.Status = MatchRoomInfo.ChangeStatus(obj);
        Utils.Notify(UIGameMsgType.UINotify_Update_NuclearRaceEntry);
    }
    /// <summary>
    /// 比赛结算
    /// </summary>
    /// <param name="obj"></param>
    void OnMatchRoomSettle(JsonObject obj)
    {
        // Settlement results are shown only while the player is in a room.
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearRaceSettle, MatchRoomSettleAccount.CreateFromJsonObject(obj));
    }

    void OnGuildEvent(JsonObject obj)
    {
        GuildMgr mgr = Singleton<GuildMgr>.Instance();
        GuildEvent guildEvent = GuildEvent.CreateFromJsonObject(obj);
        switch (guildEvent.Kind)
        {
            case GuildEvent.Kinds.NewApply:
                // A new application sets HaveNewApply only when the local member's post is
                // President or Admin; other members return without change.
                if (mgr.SelfMemberInfo.Post != GuildPost.President && mgr.SelfMemberInfo.Post != GuildPost.Admin)
                    return;
                mgr.HaveNewApply = true;
                break;
            case GuildEvent.Kinds.KickedOut:
                // A kick clears IsGuildMember only when the kicked user id equals the local
                // member's GameID. Other event kinds fall through with no effect.
                if (mgr.SelfMemberInfo.GameID == guildEvent.Userid)
                    mgr.IsGuildMember = false;
                break;
        }
    }
    void OnGuildMessage(JsonObject obj)
    {
        GuildMessage message = GuildMessage.CreateFromJsonObject(obj);
        Singleton<GuildMgr>.Instance().AddMessageQueue(message);
    }
    void OnTableExpire(JsonObject obj)
    {
        // The expiry warning is shown only while playing in an Inivite_Room kind room. leftSecond
        // is formatted by Utils.FomatTime into the localized text.
        if (Singleton<GameMgr>.Instance().IsPlaying && Singleton<GameMgr>.Instance().RoomKindId == GameType.Inivite_Room)
        {
            ON_TableExpire res = new ON_TableExpire(obj);
            PopObj view;
            view = new PopObj();
            view.Type = PopType.Button1PopView;
            view.TextKey = string.Format(Localization.Get("TEXT_INVITEROOM_EXPIRE_SOOM"), Utils.FomatTime(res.leftSecond));

            Singleton<UIPopsMgr>.Instance().CreatePop(view);
        }
    }


    /// <summary>
    /// 狂暴技能
    /// </summary>
    /// <param name="obj"></param>
    void OnRageSkillFish(JsonObject obj)
    {
        Debuger.Log(NotifyPro.ON_RageSkillFish + ":<color=purple>" + obj.ToString() + "</color>");
        // The handler gives up in three cases: not playing, the chair is not seated, or the skill
        // id does not build a valid SinglRageSkill.
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        int chairId = Utils.GetInt(obj, "chairID");
        if (!Singleton<GameMgr>.Instance().HasPlayer(chairId))
            return;

        int skillId = Utils.GetInt(obj, "skillID");
        SinglRageSkill srs = new SinglRageSkill(skillId, 0, true);

        if (!srs.isValid)
        {
            return;
        }

        bool needHandle = true;

        // Effects of the SHUANG_BEI_JIN_XI and LIN_HUN_SUO_LIAN types are applied only when the
        // casting chair is the local user's. Every other rage skill type is applied for any seated
        // chair.
        if (srs.type == EN_RAGESKILL_TYPE.SHUANG_BEI_JIN_XI || srs.type == EN_RAGESKILL_TYPE.LIN_HUN_SUO_LIAN)
        {
            if (!Singleton<GameMgr>.Instance().CheckUserPlayerChairId(chairId))
                needHandle = false;
        }

        if (needHandle)
        {
            JsonObject skillfishList = Utils.GetJson(obj, "skillFishList");
            int baseFishId = Utils.GetInt(obj, "baseFishID");  //打到的鱼id
            Utils.ForEach(skillfishList, (k, v) =>
            {
                // Each key of skillFishList is a fish id and each value a float passed with the
                // skill template. Example: {"57":"1.5"} adds the buff to fish 57 with 1.5. The
                // thunder buff call afterwards receives the whole list plus the id of the fish
                // that was hit.
                FishPoolMngr.Instance().AddBuffOnFish(Utils.TryParseInt(k), srs.template, Utils.TryParseFloat(v));
            });
            FishPoolMngr.Instance().AddThunderBuff(skillfishList, srs.template.Type, baseFishId);
        }
    }

    void OnNotifyRageSkill(JsonObject obj)
    {
        Debuger.Log(NotifyPro.ON_NotifyRageSkill + ":<color=purple>" + obj.ToString() + "</color>");
        Singleton<RageSkillMgr>.Instance().NotifyRageSkill(obj);
    }

    void OnNotifyMaintainTime(JsonObject msg)
    {
        // The value is read as a long with a default of 0. Only a positive value starts the
        // maintenance timer; zero or a missing key leaves it untouched.
        long hour = Utils.GetLong(msg, "maintainTime", 0);
        if (hour > 0)
        {
            Singleton<PaoMaDengInfo>.Instance().mainTainTimer.Init(hour);//通知 + 系统都说明是维护时间！
        }
    }

    /// <summary>
    /// 延迟行为结果
    /// </summary>
    void OnDealLateAction(JsonObject obj)
    {
        // Only players at other chairs trigger OnActiontEnd. A push for the local user's chair,
        // for an unseated chair, or while not playing is dropped.
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        int chairId = Utils.GetInt(obj, "chairID");
        bool isRobot = Utils.GetBool(obj, "isRobot");
        if (!Singleton<GameMgr>.Instance().HasPlayer(chairId))
            return;
        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(chairId))
            return;

        EffectMngr.Instance().OnActiontEnd(chairId, isRobot, Item.CreateItemListFromJson(Utils.GetJson(obj, "award")));
    }

    void OnAddFishFromSv(JsonObject fish_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;
        // The first fish to arrive after EnterFishRoom turned sync on hides the sync indicator and
        // clears the flag. This happens before the type check, so even a rejected fish ends the
        // sync state.
        if (m_synchroning)
        { 
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Synchroning_Fishs, false);
            m_synchroning = false; 
        }

        List<int> fishIds = new List<int>();
        ON_ADDFISH onFish = new ON_ADDFISH(fish_msg);

        // Only types strictly between Fish_TYPE_NONE and Fish_Type_MAX are accepted; anything else
        // is logged and dropped.
        if (onFish.FishType <= FrameWork.FishType.Fish_TYPE_NONE || onFish.FishType >= FrameWork.FishType.Fish_Type_MAX)
        {
            NGUIDebug.Log("未包含该类型鱼 " + onFish.FishType);
            return;
        }
        foreach (var id in onFish.fishIdList)
        {
            // Server fish ids arrive as strings and are parsed one by one. Example: ["101","102"]
            // becomes [101, 102], and both ids go to the single spawn call.
            fishIds.Add(Utils.TryParseInt(id));
        }
        Fish fish = new Fish(onFish);
        // Fish_Huafei fish are built but not spawned here.
        if (fish.FishType != FishType.Fish_Huafei)
        {
            FishPoolMngr.Instance().CreateFishAndRuning(fish, fishIds);
        }
    }
    //接收其他玩家使用技能
    void OnPlayerUseSkill(JsonObject js)
    {
        if (js != null)
        {
            if (Singleton<GameMgr>.Instance().IsPlaying)
            {
                Bullet bullet = new Bullet();
                // The skill bullet is assembled before the seat check. Its Id is fixed at 0, and
                // ClickDistance comes from "distance".
                bullet.Skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[Utils.GetInt(js, "skillID")];
                bullet.ChairId = Utils.GetInt(js, "chairID");
                bullet.Angle = Utils.GetFloat(js, "gunAngle");
                bullet.Id = 0;
                bullet.ClickDistance = Utils.GetFloat(js, "distance");
                if (!Singleton<GameMgr>.Instance().HasPlayer(bullet.ChairId))
                    return;
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Skill_Bullet, bullet);
            }
        }
    }

    void OnChatByID(JsonObject obj)
    {
        Debuger.Log((obj).ToString());
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;

        // The handler requires both chairID and chatID. It skips the local user, empty seats and
        // robots. A chat index maps to a localized key one higher. Example: chatID 0 shows
        // "CHAT_WORD_1".
        if (!obj.ContainsKey("chairID") || !obj.ContainsKey("chatID"))
            return;
        int chairId = Convert.ToInt32(obj["chairID"]);
        int chatID = obj.ContainsKey("chatID") ? Convert.ToInt32(obj["chatID"]) : -1;
        if (instance.CheckUserPlayerChairId(chairId))
            return;

        if (!instance.HasPlayer(chairId))
            return;

        if (instance.GetPlayer(chairId).IsRobot)
            return;

        if (chatID != -1)
            Singleton<UIPopsMgr>.Instance().CreateActionPop(chairId, Localization.Get("CHAT_WORD_" + (chatID + 1)));
    }

    void OnSendChatMsg(JsonObject obj)
    {
        Debuger.Log((obj).ToString());
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;

        // Free-text bubble over the sender's seat. The same seat filters as the chat-index handler
        // apply, and a null or empty chatMsg shows nothing.
        if (!obj.ContainsKey("chairID"))
            return;
        int chairId = Convert.ToInt32(obj["chairID"]);
        string chatMsg = obj.ContainsKey("chatMsg") ? (obj["chatMsg"]).ToString() : null;
        if (instance.CheckUserPlayerChairId(chairId))
            return;

        if (!instance.HasPlayer(chairId))
            return;

        if (instance.GetPlayer(chairId).IsRobot)
            return;

        if (!string.IsNullOrEmpty(chatMsg))
            Singleton<UIPopsMgr>.Instance().CreateActionPop(chairId, chatMsg);
    }

    void OnSendChatMsgNew(JsonObject obj)
    {
        Debuger.Log((obj).ToString());
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;

        // Same flow as OnSendChatMsg: the local user, empty seats and robots are skipped, and an
        // empty message is not shown.
        if (!obj.ContainsKey("chairID"))
            return;
        int chairId = Convert.ToInt32(obj["chairID"]);
        string chatMsg = obj.ContainsKey("chatMsg") ? (obj["chatMsg"]).ToString() : null;
        if (instance.CheckUserPlayerChairId(chairId))
            return;

        if (!instance.HasPlayer(chairId))
            return;

        if (instance.GetPlayer(chairId).IsRobot)
            return;

        if (!string.IsNullOrEmpty(chatMsg))
            Singleton<UIPopsMgr>.Instance().CreateActionPop(chairId, chatMsg);
    }

    /// <summary>
    /// 幸运礼包结果
    /// </summary>
    /// <param name="msg"></param>
    void OnRefLuckyAward(JsonObject msg)
    {
        LuckyPaketMgr.Instance().OnRefLuckyPacket(msg);
    }

    void OnSpecialOnLine(JsonObject msg)
    {
        NGUIDebug.Log("ON_SpecialOnLine:<color=purple>" + msg.ToString() + "</color>");
        // Both this push and the activity-title push feed the same TitleOnlineQueryMgr queue.
        Singleton<TitleOnlineQueryMgr>.Instance().AddQuery(msg);
    }

    void onActivityTitleOnline(JsonObject msg)
    {
        NGUIDebug.Log("ON_ActivityTitleOnline:<color=purple>" + msg.ToString() + "</color>");
        Singleton<TitleOnlineQueryMgr>.Instance().AddQuery(msg);
    }
    void onActivityTitleSitDown(JsonObject msg)
    {
        // Only another user's title triggers the tip. A missing uid reads as -1, which is compared
        // against the local uid in the same way.
        if (Utils.GetInt(msg, "uid", -1) != Singleton<GameMgr>.Instance().Self.Uid)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_TipSBDAchieveCome, msg);
        }
        NGUIDebug.Log("ON_ActivityTitleSitDown:<color=purple>" + msg.ToString() + "</color>");
    }
    void OnRefreshRankCaiJinPool(JsonObject msg)
    {
        Debuger.Log("ON_RefreshAwardPool:<color=purple>" + msg.ToString() + "</color>");
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_RefreshCaiJinPool, msg);
    }
    void OnQuitGame(JsonObject msg)
    {
        NGUIDebug.Log("OnQuitGame " + msg);
        // Maps the server's quit type to a ForceQuitType. Types 1 and 2 share FORCE_QUITGAME. Any
        // unlisted value, such as 6 or a missing type, becomes NONE.
        switch (Utils.GetInt(msg, "type", -1))
        {
            case 1:
            case 2:
                UIMainScene.ForceQuitType = QuitRoomType.FORCE_QUITGAME;
                break;
            case 3:
                UIMainScene.ForceQuitType = QuitRoomType.INVITEROOM_KICKBYROOMOWNER;
                break;
            case 4:
                UIMainScene.ForceQuitType = QuitRoomType.INVITEROOM_EXPIRE;
                break;
            case 5:
                UIMainScene.ForceQuitType = QuitRoomType.DRAGONNESTROOM_EXPIRE;
                break;
            case 7:
                UIMainScene.ForceQuitType = QuitRoomType.DRAGONNESTROOM_CHANLLENGED;
                break;
            default:
                UIMainScene.ForceQuitType = QuitRoomType.NONE;
                break;
        }
        // Both static fields on UIMainScene are set before QuitRoom runs with Room_ForceQuit.
        UIMainScene.ForceQuitRoomType = Singleton<GameMgr>.Instance().RoomId;
        Singleton<GameMgr>.Instance().QuitRoom(GameType.Room_ForceQuit);
    }

    public void ReqeustGetPlayerMonthCardInfo(Action<JsonObject> response)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["nickName"] = Singleton<GameMgr>.Instance().Self.NickName;
        // The month card query sends only the local nickname and passes the raw reply to the
        // caller's response action.
        MonoSingleton<Net>.Instance().Request(RequestPro.getMonthCardData, jsonObject, response, false, true, "", null, 60f);
    }

    //获得特殊道具
    void OnGetSpecialItem(JsonObject item_msg)
    {
        Debuger.Log("ON_GetSpecialItem:<color=purple>" + item_msg.ToString() + "</color>");

        // Keys are item ids and values are counts. Example: {"2001":"3"} becomes Item(2001, 3). A
        // tip is shown only for items whose IsExist is true.
        foreach (string key in item_msg.Keys)
        {
            Item item = new Item(Utils.TryParseInt(key), Utils.TryParseInt(item_msg[key]));
            if(item.IsExist)
                Singleton<UIPopsMgr>.Instance().OnTipReceiveAward(item);
        }
    }

    void OnDelAchieve(JsonObject activity_msg)
    {
        Debuger.Log("OnDelAchieve:<color=purple>" + activity_msg.ToString() + "</color>");
        // The achievement id is taken from the string form of achievementID and parsed with
        // int.Parse, so the field must hold an integer. The add and modify handlers below do the
        // same.
        Singleton<AchieveMgr>.Instance().delAchieve(int.Parse(activity_msg["achievementID"].ToString()));
    }

    void OnModAchieve(JsonObject activity_msg)
    {
        Debuger.Log("OnModAchieve:<color=purple>" + activity_msg.ToString() + "</color>");
        Singleton<AchieveMgr>.Instance().modAchieve(int.Parse(activity_msg["achievementID"].ToString()));
    }

    void OnAddAchieve(JsonObject activity_msg)
    {
        Debuger.Log("OnAddAchieve:<color=purple>" + activity_msg.ToString() + "</color>");
        Singleton<AchieveMgr>.Instance().addAchieve(int.Parse(activity_msg["achievementID"].ToString()));
    }
    void OnResetMissionInfor(JsonObject msg)
    {
		Utils.Notify (UIGameMsgType.UINotify_Refresh_Share);
    }
    
    void OnMission(JsonObject msg)
    {
        Debuger.Log("ON_Mission:<color=purple>" + msg.ToString() + "</color>");
        // Mission ids from 10001 to 10004 push share award data before the template is looked up.
        int missionId=int.Parse(msg["id"].ToString());
        if (missionId >= 10001 && missionId <= 10004)
        {
            MonoSingleton<ShareSdkUtils>.Instance().PushShareAwardData(missionId);
        }

        MissionTemplate template=TemplateMgr<MissionTemplateMgr,MissionTemplate>.Dic[missionId];
        if (template == null)
            return;
        // Templates of type SHARE_MISSION push share award data and return, so MissionMgr never
        // sees their status. All other missions update their status from the full message.
        if (template.Type == MissionType.SHARE_MISSION)
        {
			MonoSingleton<ShareSdkUtils>.Instance().PushShareAwardData(missionId);
            return;
        }
        Singleton<MissionMgr>.Instance().ChangeMissionStatus(msg);
    }

    void OnGuildTask(JsonObject msg)
    {
        // TaskDailyReset fetches the guild mission list again. TaskUpdate replaces entries only
        // when a "task" object is present. Any other type is ignored.
        if (Utils.GetString(msg, "type") == "TaskDailyReset")
        {
            Singleton<GuildMgr>.Instance().GetMissionList();
        }
        else if (Utils.GetString(msg, "type") == "TaskUpdate")
        {
            if (msg.ContainsKey("task"))
            {
                List<GuildMissionInfo> list = GuildMissionInfo.CreateListFromJsonObject(Utils.GetJson(msg, "task"));
                Singleton<GuildMgr>.Instance().ChangeMissionList(list);
            }
        }
    }

    void OnChangeGold(JsonObject gold_msg)
    {
        Debuger.Log("ON_ChangeGold:<color=purple>" + gold_msg.ToString() + "</color>");
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (gold_msg.ContainsKey("gold"))
        {
            // In Prize_Room and Free_Room the gold value is the chip count and must fit in an
            // Int32. In every other room kind it is stored as a UInt64 Money amount. A push
            // without "gold" changes nothing.
            if (instance.RoomKindId == GameType.Prize_Room || instance.RoomKindId == GameType.Free_Room)
            {
                instance.Self.Chips = Convert.ToInt32(gold_msg["gold"]);
            }
            else
            {
                instance.Self.Money = Convert.ToUInt64(gold_msg["gold"]);
            }
        }
    }

    void OnOtherPlayerLevelUp(JsonObject obj)
    {
        ON_OtherPlayerLevelUp res = new ON_OtherPlayerLevelUp(obj);
        GameMgr instance = Singleton<GameMgr>.Instance();
        // Experience and level are updated only for a chair currently in the room.
        if (instance.HasPlayer(res.chairId))
        {
            instance.GetPlayer(res.chairId).Exp = res.exp;
            instance.GetPlayer(res.chairId).Level = res.level;
        }
    }

    void OnSysChargeResult(JsonObject msg)
    {
        MonoSingleton<RechargeCommonApi>.Instance().ResponseRechargeData(msg);
    }

    void OnPlayerOffLine(JsonObject msg)
    {
    }
    void OnLoop(JsonObject msg)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PaoMaDengMsg, msg);
    }

    void OnModifyPlayers(JsonObject playerinfo)
    {
        // Player fields are merged into Self only when Self exists; the info-change notification
        // is sent in every case.
        FrameWork.Player self = Singleton<GameMgr>.Instance().Self;
        if (self != null)
        {
            self.SetPlayerData(playerinfo);
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Info, null);
    }

    void OnModifyPlayersOnTable(JsonObject playerinfo)
    {
        // The chair is looked up by chairID, and only the nested modifyObj is merged into that
        // player's data.
        FrameWork.Player other = Singleton<GameMgr>.Instance().GetPlayer(Utils.GetInt(playerinfo, "chairID"));
        other.SetPlayerData(Utils.GetJson(playerinfo, "modifyObj"));
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Info, null);
    }

    /// <summary>
    /// 通知客户端背包里的炮台的被修改信息
    /// </summary>
    /// <param name="msg"></param>
    void OnModifyEquipment(JsonObject msg)
    {
        Debuger.Log("ON_ModifyEquipment:<color=purple>" + msg.ToString() + "</color>");
        foreach (string key in msg.Keys)
        {
            // Keys are equipment ids. A value of 0 means owned (AlreadyHava) and any other number
            // means Equipped. Example: {"305":1} records equipment 305 as Equipped.
            EquipmentState state = Convert.ToInt32(msg[key]) == 0 ? EquipmentState.AlreadyHava : EquipmentState.Equipped;
            Singleton<Equipments>.Instance().AddEquipment(Convert.ToInt32(key), state);
        }
    }

    void OnModifyBag(JsonObject msg)
    {
        Debuger.Log("ON_ModifyBag:<color=purple>" + msg.ToString() + "</color>");
        Singleton<Bag>.Instance().Refresh(msg);
    }

    void OnResetDailyInfo(JsonObject msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        FrameWork.Player self = instance.Self;
        // Daily reset, branching on UserPanTimes. When it is 0, the online reward resets.
        // GetReward 0 then breaks the login streak and clears the per-uid online time pref;
        // otherwise LoginDays advances, wrapping from 6 to 0. Example: LoginDays 6 with GetReward
        // 1 gives 0, and LoginDays 2 gives 3.
        if (instance.Self.UserPanTimes == 0)
        {
            self.GetOnLineReward = 0;
            if (self.GetReward == 0)
            {
                self.GetReward = 0;
                self.LoginDays = 0;
                PlayerPrefs.SetInt("_OnlineTime" + self.Uid, 0);
            }
            else
            {
                if (self.LoginDays == 6)
                {
                    self.LoginDays = 0;
                }
                else
                {
                    self.LoginDays = self.LoginDays + 1;
                }
                self.GetReward = 0;

            }
        }
        else
        {
            // When UserPanTimes is nonzero, LoginDays below 6 advances and UserPanTimes becomes 1.
            // Exactly 6 wraps both to 0. A value above 6 is left as it is.
            if (instance.Self.LoginDays < 6)
            {
                instance.Self.LoginDays++;
                instance.Self.UserPanTimes = 1;
            }
            else if (instance.Self.LoginDays == 6)
            {
                instance.Self.LoginDays = 0;
                instance.Self.UserPanTimes = 0;
            }
        }
    }

    void OnNotifyNewMail(JsonObject msg)
    {
        // Raises the mail badge at once and then requests the mail list from EmailMgr.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_Email, true);
        Singleton<EmailMgr>.Instance().RequestEmailData();
    }

    //比赛场：个人信息放在自己进入的房间
    void OnPrizeRoomLastRank(JsonObject msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        GrandPrixMgr prixMgr = Singleton<GrandPrixMgr>.Instance();
        ON_PrizeRoomLastRank res = new ON_PrizeRoomLastRank(msg);
        // A result for another room only raises the mail badge, and only when that result has
        // awards. A result for the current room fills GrandPrixMgr's score, award and rank before
        // the notification.
        if (res.roomId != instance.RoomId)
        {
            if (res.award.Count > 0)
                instance.Notify(UIGameMsgType.UINotify_New_Email, true);
            return;
        }
        prixMgr.RoomTopScore = res.selfscore;
        prixMgr.Award = res.award;
        prixMgr.RoomRank = res.selfrank;
        instance.Notify(UIGameMsgType.UINotify_LastRankPrizeRoom, res.roomId);
    }

    void OnSysMatchTime(JsonObject msg)
    {
        ON_SysMatchTime res = new ON_SysMatchTime(msg);
        // Stores the challenge count and remaining room time, then notifies with the time value.
        Singleton<GrandPrixMgr>.Instance().ChallengeNum = res.challengeTime;
        Singleton<GrandPrixMgr>.Instance().CurRoomLeftTime = res.time;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_SysMatchTimeComing, res.time);
    }
    #endregion

    #region boss 房部分
    void OnCatchBossFish(JsonObject msg)
    {
        // Boss fish captures reuse the normal deletion path in OnDeletFish, passing isbossfish as
        // true.
        OnDeletFish(msg, isbossfish: true);
    }
    void OnGetBossPos(JsonObject boss_msg)
    {
        // GetPos adds the table, room and live boss positions to the server's own message object,
        // and sends it back with no reply callback.
        MonoSingleton<Net>.Instance().Request(RequestPro.NotifyBossPosition, GetPos(boss_msg), null, true, true, "", null, 60f);
    }

    void OnCreateBoss(JsonObject boss_msg)
    {
        // A pending ICreateBoss is stopped before the new one starts. Unity's StopCoroutine with a
        // string only stops coroutines that were started with that same string, so both calls must
        // keep the name form.
        StopCoroutine("ICreateBoss");
        StartCoroutine("ICreateBoss", boss_msg);
    }

    System.Collections.IEnumerator ICreateBoss(JsonObject boss_msg)
    {
        // isCreating stays true while this coroutine waits. GetPos checks it to report the path
        // start position while no boss object exists yet.
        Singleton<BossRoomMgr>.Instance().isCreating = true;
        ON_CreateBoss js = new ON_CreateBoss(boss_msg);

        Singleton<BossRoomMgr>.Instance().CurBossId = js.bossId;
        Singleton<BossRoomMgr>.Instance().PartNum = js.partNum;
        Singleton<BossRoomMgr>.Instance().BossRoomTime = js.leftTime;

        // Waits until the player is in a room and the boss room UI is shown. If a boss already
        // exists by then, the flag is cleared and nothing is built.
        yield return new WaitUntil(() => Singleton<GameMgr>.Instance().IsPlaying && MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.BOSSROOM));

        if (FishPoolMngr.Instance().CurBoss != null)
        {
            Singleton<BossRoomMgr>.Instance().isCreating = false;
            yield break;
        }

        //出口鱼的处理
        int pathPoint = 0;
        Vector3 pos;
        pos = new Vector3();
        bool isSync = false;
        if (boss_msg.ContainsKey("bossPosition"))
        {
            // bossPosition is read as [x, y, z, pathPoint]. Example: [1.5, -2, 0, 7] places the
            // boss at (1.5, -2, 0) and resumes it at point 7 with isSync true. Without the key,
            // the boss starts at the origin with point 0 and isSync false.
            List<object> posireslt = js.boss;
            pos.x = Single.Parse(posireslt[0].ToString());
            pos.y = Single.Parse(posireslt[1].ToString());
            pos.z = Single.Parse(posireslt[2].ToString());
            pathPoint = Convert.ToInt32(posireslt[3].ToString());
            isSync = true;
        }
        else
        {
            pos = Vector3.zero;
        }
        FishPoolMngr.Instance().CreateBossFish(js.bossId, pos, isSync, pathPoint);
        if (boss_msg.ContainsKey("partsPosition"))
        {
            // Each part entry is [x, y, z, pointId, partId], the same order GetPos writes. Parts
            // use the same isSync value as the boss.
            List<object> res = js.parts;
            foreach (List<object> posireslt in res)
            {
                Vector3 v;
                v = new Vector3();
                v.x = Single.Parse(posireslt[0].ToString());
                v.y = Single.Parse(posireslt[1].ToString());
                v.z = Single.Parse(posireslt[2].ToString());
                int pointId = Convert.ToInt32(posireslt[3]);
                int partId = Convert.ToInt32(posireslt[4]);
                FishPoolMngr.Instance().CreateBossPart(partId, v, isSync, pointId);
            }
        }
        // The flag is cleared only when the coroutine reaches its end or the early exit. A newer
        // OnCreateBoss that stops this one sets it to true again at its own start.
        Singleton<BossRoomMgr>.Instance().isCreating = false;
    }

    void OnDeleteNomalFish(JsonObject msg)
    {
        OnDeletFish(msg, isbossfish: false);
    }

    public void RequestRegistration(int roomId, bool sitDown = true)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["roomID"] = roomId;
        // The registration string is passed along with the request, together with a 2 second final
        // wait argument, instead of the 60 seconds most calls use. The reply goes to
        // _registrationBack with the sitDown flag and the room id.
        MonoSingleton<Net>.Instance().Request(RequestPro.registration, jsObj, (js) => _registrationBack(js, sitDown, roomId), true, false, RequestPro.registration, null, 2f);

        // The analytics event is recorded when the request is sent, before any reply, so it is
        // counted whatever the result.
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerGrandPrixEvents(roomId);
    }
    void _registrationBack(JsonObject msg, bool sitDownNow, int roomId)
    {
        // Result 0 either sits down right away or announces the registration. Codes -1 to -4 and
        // -6 become jump-to-another-room tips. The remaining listed codes show a plain pop with
        // their key. Example: -3 shows the DIAMOND_LIMIT tip. An unlisted code shows nothing.
        int rst = new registration(msg).result;
        if (rst == 0)
        {
            if (sitDownNow)
            {
                RequestSitdown(roomId);
            }
            else
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Registration_Success, roomId);
            }
        }
        else if (rst == -1)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "LEVEL_LIMIT");
        }
        else if (rst == -2)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "GOLD_LIMIT");
        }
        else if (rst == -3)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "DIAMOND_LIMIT");
        }
        else if (rst == -4)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "ADMISSION_LIMIT");
        }
        else if (rst == -5)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TOKEN_LIMIT");
        }
        else if (rst == -6)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "VIP_LEVEL_LIMIT");
        }
        else if (rst == -7)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TIMES_LIMIT");
        }
        else if (rst == -8)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("STATUS_LIMIT");
        }
        else if (rst == -9)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("PEOPLE_LIMIT");
        }
        else if (rst == -100)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("ROOM_NOT_EXIT");
        }
        else if (rst == -10)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("FATIGUE_LIMIT");
        }
        else if (rst == -11)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("MASTER_SCORE_LIMIT");
        }
    }
    /// <summary>
    /// 取消比赛
    /// </summary>
    public void RequestCancelRegistration(int roomId)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["roomID"] = roomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.cancelRegistration, jsObj, (js) =>
        {
            // The success notification is sent only when the server returns true; a failure shows
            // nothing.
            bool rst = new cancelRegistration(js).result;
            if (rst)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Cancel_Registration_Success, roomId);
            }
        }, true, true, "", null, 60f);
    }
    /// <summary>
    /// 请求发放好友招募
    /// </summary>
    public void RequesInviteFriendsHomePage()
    {
        JsonObject jsObj = new JsonObject();
        jsObj["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        // Uses the same recommendHomePage request and copies the same four fields as
        // RequesInviteFriendsDetail. Only the notification sent after the copy differs.
        MonoSingleton<Net>.Instance().Request(RequestPro.recommendHomePage, jsObj, (js) =>
        {
            recommendHomePage res = new recommendHomePage(js);
            m_inviteFriendsDetail.inviteCode = res.inviteCode;
            m_inviteFriendsDetail.inviteNum = res.inviteNum;
            m_inviteFriendsDetail.isGainRecommedAward = res.isGainRecommedAward;
            m_inviteFriendsDetail.boxStatus = res.boxStatus;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_InviteFriendsHomePage_Success);
        }, true, true, "", null, 60f);
    }

	/// <summary>
	/// 请求发放好友招募详情
	/// </summary>
	public void RequesInviteFriendsDetail()
	{
		JsonObject jsObj = new JsonObject();
		jsObj["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
		MonoSingleton<Net>.Instance().Request(RequestPro.recommendHomePage, jsObj, (js) =>
			{
				recommendHomePage res = new recommendHomePage(js);
				m_inviteFriendsDetail.inviteCode = res.inviteCode;
				m_inviteFriendsDetail.inviteNum = res.inviteNum;
				m_inviteFriendsDetail.isGainRecommedAward = res.isGainRecommedAward;
				m_inviteFriendsDetail.boxStatus = res.boxStatus;
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_InviteFriendsHomePageDetail);
			}, true, true, "", null, 60f);
	}

	/// <summary>
	/// 成就第一部分请求
	/// </summary>
	public void RequestGetAchievementList(bool needPopView=true)
    {
        JsonObject jsObj = new JsonObject();
        // The empty payload asks for the full list. AchieveMgr is refreshed before the
        // notification goes out, and needPopView is passed through so listeners know whether to
        // open a view.
        MonoSingleton<Net>.Instance().Request(RequestPro.getAchievementList, jsObj, (js) =>
        {
            Singleton<AchieveMgr>.Instance().Refresh(js);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_GetAchievementList_Success,needPopView);
        }, true, true, "", null, 60f);
    }

    /// <summary>
    /// UIAchievement 成就第二部分请求
    /// </summary>
    /// <param name="achievementID"></param>
    public void RequestChangeAchievement(int achievementID)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["achievementID"] = achievementID;
        MonoSingleton<Net>.Instance().Request(RequestPro.changeAchievement, jsObj, (JsonObject js) =>
        {
            // On failure the server gives no message, and the fixed EquipFailed pop is shown.
            bool rst = new changeAchievement(js).result;
            if (rst)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_ChangeAchievement_Success);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("EquipFailed");
            }
        }, true, true, "", null, 60f);
    }

    public void RequestAchievePlayed()
    {
        JsonObject jsObj = new JsonObject();
        // A true result makes AchieveMgr check for newly unlocked achievements.
        MonoSingleton<Net>.Instance().Request(RequestPro.achievementPlayed, jsObj, (JsonObject js) =>
        {
            bool rst = new achievementPlayed(js).result;
            if (rst)
            {
                Singleton<AchieveMgr>.Instance().checkNewAchieve();
            }

        }, true, true, "", null, 60f);
    }

    /// <summary>
    /// 领取宝箱成功
    /// </summary>
    /// <param name="boxIndex">0 1 2</param>
    public void RequestGetBoxAward(int boxIndex)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        // The box index is sent as a string. Example: index 2 becomes "2".
        jsObj["goodsId"] = string.Empty + boxIndex;
        MonoSingleton<Net>.Instance().Request(RequestPro.recommendToFriends, jsObj, (js) =>
        {
            recommendToFriends res = new recommendToFriends(js);
            if (res.result)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_GetBoxAward_Success);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.tip);
            }
            // Invite details are fetched again after every reply, success or failure, so the box
            // status shown matches the server.
            MonoSingleton<NetMgr>.Instance().RequesInviteFriendsDetail();
        }, true, true, "", null, 60f);
    }
    public void RequestThanktoInviter(string inviteCode, string equipId)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        // Thanking an inviter always sends goodsId "0", together with the code and the device
        // equipment id. Success records an analytics click event before notifying; failure shows
        // the invalid-code pop.
        jsObj["goodsId"] = "0";
        jsObj["inviteCode"] = inviteCode;
        jsObj["equipmentId"] = equipId;
        MonoSingleton<Net>.Instance().Request(RequestPro.beRecommend, jsObj, (js) =>
        {
            beRecommend res = new beRecommend(js);
            if (res.result)
            {
                MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("好友招募之【领取奖励】");
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Invite_GetAward_Success);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ERROR_INVITE_CODE");
            }
        }, true, true, "", null, 60f);
    }

	public void RequesCancelContinu(int roomid)
	{
		JsonObject jsObj = new JsonObject();
		jsObj["roomID"] = roomid;
		// Sends leaveRoom for the given room and registers no reply callback.
		MonoSingleton<Net>.Instance().Request(RequestPro.leaveRoom, jsObj, null, false, true, "", null, 60f);
	}

    public void RequestUseProps(int propId, int operateType, JsonObject data, System.Action back = null, int robotId=-1)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["props"] = propId;
        jsObj["tableID"] = Singleton<GameMgr>.Instance().TableId;
        jsObj["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        jsObj["operateType"] = operateType;
        jsObj["data"] = data;
        // robotUid is added only for a non-negative robotId, so the default of -1 sends the
        // request as the local player.
        if (robotId >= 0)
        {
            jsObj["robotUid"] = robotId;
        }
        Debuger.Log(jsObj);
        MonoSingleton<Net>.Instance().Request(RequestPro.UseProp, jsObj, (obj) => {

            // A missing result reads as -999. A result of 0 or 1 runs the optional callback. The
            // codes -2 and -3 show an error pop for any prop.
            int result = Utils.GetInt(obj, "result", -999);
            if (result == 0 || result==1)
            {
                if (back != null)
                {
                    back();
                }

            }
            else if (result == -2)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_02");
            }
            else if (result == -3)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_03");
            }

            // Prop 3101 checks its extra codes and the nested msg after the general handling,
            // whatever the result. A success reply that carries msg with isForever 1 or 0 also
            // shows the matching pop.
            if (propId == 3101)
            {
                if (result == -1)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_01");
                }
                else if (result == -4)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_04");
                }
                else if (result == -5)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_05");
                }
                else if (result == -6)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_06");
                }
                JsonObject msg = Utils.GetJson(obj, "msg");
                if (msg.Count > 0)
                {
                    int isForever = Utils.GetInt(msg, "isForever", -1);
                    if (isForever == 1)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_07");
                    }
                    else if (isForever == 0)
                    {
                        string endTime = Utils.GetString(msg, "endTime");
                        if (!string.IsNullOrEmpty(endTime))
                        {
                            // For a timed item, the endTime string is inserted into the localized
                            // text. An empty endTime shows nothing.
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_ITEM_ERROR_08"),endTime));
                        }
                    }
                }

            }

        }, false, true, "", null, 60f);
    }

    public void OnUseMoreThanOneProps(int propId, int num, Action action = null)
    {
        JsonObject msg = new JsonObject();
        msg["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        msg["tableID"] = Singleton<GameMgr>.Instance().TableId;
        // Multi-use is always sent for the local player's chair in the current room and table,
        // with the prop id and count nested under "props".
        msg["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;

        JsonObject props = new JsonObject();
        props["propID"] = propId;
        props["num"] = num;
        msg["props"] = props;

        MonoSingleton<Net>.Instance().Request(RequestPro.useMultiProps, msg, (js) =>
        {
            useMultiProps info = new useMultiProps(js);
            // Only SUCCESS runs the callback. Each listed failure maps to its own pop key, and any
            // other enum value is ignored.
            switch (info.result)
            {
                case EN_USEMULTIPROPS_RESULT.SUCCESS:
                    if (action != null)
                    {
                        action();
                    }
                    break;
                case EN_USEMULTIPROPS_RESULT.PRAMETERERROR:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DATA_ERROR");
                    break;
                case EN_USEMULTIPROPS_RESULT.ROOMNOTEXIT:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_11");
                    break;
                case EN_USEMULTIPROPS_RESULT.DONTALLOWOPERATION:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_12");
                    break;
                case EN_USEMULTIPROPS_RESULT.TABLENOTEXIST:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_13");
                    break;
                case EN_USEMULTIPROPS_RESULT.PLAYERNOTEXIST:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_14");
                    break;
                case EN_USEMULTIPROPS_RESULT.SERVERNOTEXIST:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_15");
                    break;
                case EN_USEMULTIPROPS_RESULT.PROPSNOTENOUGH:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_16");
                    break;
                default:
                    break;
            }
        }, true, true, "", null, 60f);
    }

    void OnServerKick(JsonObject msg)
    {
        // The game status is set to Kicked before the pop is built, so it is already set while the
        // dialog is shown.
        MonoSingleton<Main>.Instance().GameStatus = GameStatus.GameStatus_Kicked;
        PopObj view;
        view = new PopObj();
        view.Type = PopType.Button1PopView;
		// Code -1, -33 and -44 each pick their own text; every other code shows Kicked_Offline.
		// The single button always logs out through SDKManager.
		if (Utils.GetInt (msg, "code") == -1)
			view.TextKey = "GameStatus_Kicked";
        else if (Utils.GetInt(msg, "code", -1) == -33)
            view.TextKey = "GameStatus_ANTIINDULENCEKICKED";
		else if (Utils.GetInt (msg, "code") == -44)
			view.TextKey = "Kicked_OfflineByGM";
		else
            view.TextKey = "Kicked_Offline";
        view.CallBack = (o) =>
        {
            MonoSingleton<SDKManager>.Instance().Logout();
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(view);
    }

    public void OnOtherPlayerFire(JsonObject bullet_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (bullet_msg != null && instance.IsPlaying)
        {
            ON_OTHERSHOOT res = new ON_OTHERSHOOT(bullet_msg);
            Bullet bullet = new Bullet();
            bullet.ChairId = res.ChairId;
            bullet.Angle = res.Angle;
            bullet.EquipmentId = res.EquipmentId;
            bullet.Id = res.Id;
            bullet.Rate = res.rate;
            bullet.ClickPos = res.clickPos;
            bullet.isLockState = res.isLockState;
            bullet.RobotLockItem = res.robotLockItem;
            // A rage skill is attached only when its id exists in the rage skill templates, so an
            // unknown id fires a plain bullet.
            if (TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic.CheckID(res.rageSkillId))
            {
                bullet.RageSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[res.rageSkillId];
            }

            if (!instance.HasPlayer(bullet.ChairId))
                return;
            Player other = instance.GetPlayer(bullet.ChairId);

            // Only a seat whose IsPlayer is false gets its gun rate and turret synced and a
            // Fire_Bullet notification. For an IsPlayer seat, only the resource values below are
            // updated.
            if (!other.IsPlayer)  //机器人切换
            { 
                if (res.rate != other.CurGunRate)
                {
                    MonoSingletonDes<GunMgr>.Instance().ChangeGun(other, res.rate);
                }
                // Rooms 1070 and 1100 never switch turrets from shot data. Elsewhere the turret
                // changes when the shot's equipment id differs from the seat's current template.
                if (instance.RoomId != 1070 && instance.RoomId != 1100 && bullet.EquipmentId != other.Equipment.IemTemplate.TemplateId)  //切别的炮台
                {
                    Singleton<Equipments>.Instance().ChangeEquipment(bullet.EquipmentId, other);
                }
                instance.Notify(UIGameMsgType.UINotify_Fire_Bullet, bullet);
            }

            if (instance.RoomKindId == GameType.DragonNest_Room)
            {
                other.BombNum = res.bombNum;
                other.NuBombNum = res.NuBombNum;
            }

            // Shows where the shot's balance goes for each room kind. Prize and free rooms store
            // the money value as chips, cast to int. Match rooms store token as chips and also
            // money. Nuclear_War and CashCow rooms store only nuclear energy. Every other kind
            // stores money.
            switch (instance.RoomKindId)
            {
                case GameType.Prize_Room:
                case GameType.Free_Room:
                    other.Chips = (int)res.money;
                    break;
                case GameType.Match_Room:
                    other.Chips = res.token;
                    other.Money = res.money;
                    break;
                case GameType.Nuclear_War:
                case GameType.CashCow_Room:
                    other.NuclearEnergy = res.nuclear;
                    break;
                default:
                    other.Money = res.money;
                    break;
            }
        }
    }

  
    /// <summary>
    /// 申请加入房间
    /// </summary>
    /// <param name="kindId"></param>
    public void RequestEnterRoom(GameType kindId,Action<JsonObject> enterRoomCallBack=null)
    {
        // Room_Max is rejected. For any other kind, RoomKindId is written before any request, so
        // the callbacks that follow read the requested kind.
        if (kindId == GameType.Room_Max)
        {
            Debuger.Log("the GameType is do not exist!!");
            return;
        }
        JsonObject kindIdJs = new JsonObject();
        kindIdJs["kindID"] = (int)kindId;
        Singleton<GameMgr>.Instance().RoomKindId = kindId;

        if (enterRoomCallBack == null)
        {
            switch (kindId)
            {
                case GameType.Regular_Room:
                    // The regular room list is fetched only while the cached list is empty;
                    // otherwise the existing list view is opened at once. Invite, match and dragon
                    // nest rooms hand off to their own managers.
                    if (Singleton<RoomMgr>.Instance().RegularRoomList.Count <= 0)
                    {
                        MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, kindIdJs, (js) => Singleton<RoomMgr>.Instance().OnShowRegularRoomList(new getRoomList(js).roomList, true), true, true, "", null, maxWaitTime: 60);
                    }
                    else
                    {
                        Utils.Notify(UIGameMsgType.UINotify_Open_RegularRoomList);
                    }
                    break;
                case GameType.Prize_Room:
                case GameType.Free_Room:
                    MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, kindIdJs, (js) => Singleton<RoomMgr>.Instance().OnShowPrizeRoomList(new getRoomList(js).roomList, true), true, true, "", null, 60f);
                    break;
                case GameType.Boss_room:

                    MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, kindIdJs, (js) => Singleton<RoomMgr>.Instance().OnShowBossRoomList(new getRoomList(js).roomList, true), true, true, "", null, 60f);
                    break;
                case GameType.Major_Room:
                    MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, kindIdJs, (js) => Singleton<RoomMgr>.Instance().OnShowMajorRoomList(new getRoomList(js).roomList, true), true, true, "", null, 60f);
                    break;
                case GameType.Inivite_Room:
                    Singleton<InviteRoomMgr>.Instance().CheckRoomExist();
                    break;
                case GameType.Match_Room:
                    Singleton<MatchRoomMgr>.Instance().CheckRoomStatus();
                    break;
                case GameType.DragonNest_Room:
                    Singleton<DragonNestMgr>.Instance().OnNestEntry();
                    break;
                default: break;
            }
        }
        else
        {
            // When a callback is supplied, the room list is always fetched and the raw reply goes
            // to that callback, whatever the kind.
            MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, kindIdJs, (js) => 
                                                         enterRoomCallBack(js), 
                                                         true, true, "", null, 60f);
        }
    }

    public void RequestSitdown(int roomId, Action<JsonObject> enterRoomCallBack = null, int tableId = 65535, string gameFrameId = "", int zoneId = -1 ,string nineInvitee="",int chairID = 65535)
    {
        // A room id of -1 is ignored. Only roomID is sent at this step. The table, frame, zone,
        // invitee and chair arguments are carried in the closure for the sit-down that follows,
        // and 65535 is the default table and chair value.
        if (roomId == -1)
            return;

        JsonObject jsonObj = new JsonObject();
        jsonObj["roomID"] = roomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.entryRoom, jsonObj, (jsObj) => RequestEnterRoomBack(jsObj, roomId, enterRoomCallBack, tableId, gameFrameId, zoneId, nineInvitee,chairID), true, false, RequestPro.entryRoom, null, 2f);
    }

    //比赛场的挑战次数达到上限后可以同时玩2个相同的比赛
    public void OnEnterPrizeRoomAgain(int roomId, Action<JsonObject> enterRoomCallBack = null)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["roomID"] = roomId;
        // Re-entry follows the same reply path, but only the room id and callback are forwarded,
        // so table, zone and chair use their defaults.
        MonoSingleton<Net>.Instance().Request(RequestPro.enterPrizeRoomAgain, jsonObj, (jsObj) => RequestEnterRoomBack(jsObj, roomId, enterRoomCallBack), true, false, RequestPro.enterPrizeRoomAgain, null, 2f);
    }

    void OnUseProps(JsonObject obj)
    {
        Debuger.Log("UINotify_onUseProp:<color=purple>" + obj.ToString() + "</color>");
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_onUseProp, obj);
    }

    public void RequestEnterRoomBack(JsonObject msg, int roomId, Action<JsonObject> enterRoomCallBack = null, int tableId = 65535, string gameFrameId = "", int zoneId = -1, string nineInvitee = "",int chairID = 65535)
    {
        entryRoom child = new entryRoom(msg);
        GameMgr instance = Singleton<GameMgr>.Instance();
        if ((int)child.result == 0)
        {

            // Result 0 with kind, room, chair and table all set means the server already holds a
            // seat for this player. The client then uses the server's values instead of the
            // caller's.
            if (child.kindId != -1 && child.roomId != -1 && child.chairId != -1 && child.tableId != -1)// 断线处理
            {
                instance.RoomKindId = (GameType)child.kindId;
                instance.RoomId = child.roomId;
                // && binds tighter than ||, so this is three separate checks: room 1050 and room
                // 1080 need a gameFrameId, and room 1070 needs a zoneId. Example: room 1070 with
                // zoneId -1 shows the unknown-error pop and leaves the room if the player is in
                // the fishing scene.
                if (instance.RoomId == 1050 && string.IsNullOrEmpty(child.gameFrameId) || instance.RoomId == 1070 && child.zoneId == -1 || instance.RoomId == 1080 && string.IsNullOrEmpty(child.gameFrameId))
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UNKNOW_ERROR");
                    if (instance.CurScene == EN_SCENE_TYPE.FISHING)
                    {
                        instance.QuitRoom(GameType.Room_Max);
                    }
                }
                else
                {
                    if (enterRoomCallBack == null)
                    {
                        switch ((GameType)child.kindId)
                        {
                            case GameType.Regular_Room:
                                if (Singleton<RoomMgr>.Instance().RegularRoomList.Count <= 0)
                                    MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, msg, (jsObj) => Singleton<RoomMgr>.Instance().OnShowRegularRoomList(new getRoomList(jsObj).roomList, false), true, true, "", null, 60f);
                                break;
                            case GameType.Prize_Room:
                            case GameType.Free_Room:
                                MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, msg, (jsObj) => Singleton<RoomMgr>.Instance().OnShowPrizeRoomList(new getRoomList(jsObj).roomList, false), true, true, "", null, 60f);
                                break;
                            case GameType.Boss_room:
                                MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, msg, (jsObj) => Singleton<RoomMgr>.Instance().OnShowBossRoomList(new getRoomList(jsObj).roomList, false), true, true, "", null, 60f);
                                break;
                            case GameType.Major_Room:
                                MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, msg, (jsObj) => Singleton<RoomMgr>.Instance().OnShowMajorRoomList(new getRoomList(jsObj).roomList, false), true, true, "", null, 60f);
                                break;
                            default: break;
                        }
                    }
                    else
                    {
                        MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, msg, (JsonObject jsObj) => enterRoomCallBack(jsObj), true, true, "", null, 60f);
                    }
                    instance.Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
                    OnRequestEnterGame(child.roomId, child.zoneId, child.tableId, child.gameFrameId, child.chairId);
                }
            }
            else//直接进入房间
            {
                // If any of the four seat fields is -1, the player sits down using the arguments
                // originally given to RequestSitdown.
                OnRequestEnterGame(roomId, zoneId, tableId, gameFrameId, chairID, nineInvitee);
            }
        }
        else
        {
            // On every failure the game status changes to Reconnected first.
            MonoSingleton<Main>.Instance().ChangeGameStatus(GameStatus.GameStatus_Reconnected);
            if (child.result == EnterRoomResult.CHALLENGE_AGAIN)
            {
                // CHALLENGE_AGAIN stores rank, score and remaining attempts for the re-entry
                // offer. Inside the fishing scene, every other failure shows the result's enum
                // name as the pop key and leaves the room. The mapped tips below apply only
                // outside the fishing scene.
                Singleton<GrandPrixMgr>.Instance().RoomRank = child.rank;
                Singleton<GrandPrixMgr>.Instance().RoomTopScore = child.score;
                Singleton<GrandPrixMgr>.Instance().ChallengeNum = child.remainCount;  //绑定按钮
                instance.Notify(UIGameMsgType.UINotify_EnterPrizeRoomAgain, roomId);
            }
            else if (instance.CurScene == EN_SCENE_TYPE.FISHING)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(child.result.ToString());
                instance.QuitRoom(GameType.Room_Max);
            }
            else if (child.result == EnterRoomResult.LEVEL_LIMIT)
            {
                instance.Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "LEVEL_LIMIT");
            }
            else if (child.result == EnterRoomResult.GOLD_LIMIT)
            {
                instance.Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "GOLD_LIMIT");
            }
            else if (child.result == EnterRoomResult.DIAMOND_LIMIT)
            {
                instance.Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "DIAMOND_LIMIT");
            }
            else if (child.result == EnterRoomResult.TOKEN_LIMIT)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TOKEN_LIMIT");
            }
            else if (child.result == EnterRoomResult.VIP_LEVEL_LIMIT)
            {
                instance.Notify(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip, "VIP_LEVEL_LIMIT");
            }
            else if (child.result == EnterRoomResult.NOT_OPEN)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("NOT_OPEN");
            }
            else if (child.result == EnterRoomResult.CLOSING)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("CLOSING");
            }
            else if (child.result == EnterRoomResult.HAS_DONE)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("HAS_DONE");
            }
            else if (child.result == EnterRoomResult.NOT_REGIST)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("NOT_REGIST");
            }
            else if (child.result == EnterRoomResult.OUT_OF_CHALLENGE)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("OUT_OF_CHALLENGE");
            }
            else if (child.result == EnterRoomResult.STATUS_LIMIT)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("STATUS_LIMIT");
            }
            else if (child.result == EnterRoomResult.UN_KOWN)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UNKNOW_ERROR");
            }
            else if(child.result == EnterRoomResult.FATIGUE_LIMIT)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("FATIGUE_LIMIT");
            }
            else if (child.result == EnterRoomResult.MASTER_SCORE_LIMIT)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("MASTER_SCORE_LIMIT");
            }
        }
    }

    public void OnRequestEnterGame(int roomId = 1, int zoneId = -1, int tableId = 65535, string gameFrameId = "", int chairId = 65535, string nineInvitee = "")
    {
        // RoomId is set before the request leaves, so pushes that arrive during the sit-down
        // already see the target room.
        Singleton<GameMgr>.Instance().RoomId = roomId;
        JsonObject jsObj = new JsonObject();
        jsObj["roomID"] = roomId;
        jsObj["tableID"] = tableId;
        jsObj["chairID"] = chairId;
        jsObj["gameFrameId"] = gameFrameId;
        jsObj["invitee"] = nineInvitee;

        // zoneID is added only for a real zone. gameFrameId and invitee are always sent, empty by
        // default.
        if (zoneId != -1)
            jsObj["zoneID"] = zoneId;
        MonoSingleton<Net>.Instance().Request(RequestPro.requestSitDown, jsObj, (JsonObject callBackJs) =>
        {
            // The last entered room is saved to PlayerPrefs for either list that contains it. This
            // happens before the result is checked, so a refused sit-down is remembered too.
            if (Define.RoomListView.Contains(roomId))
            {
                PlayerPrefs.SetInt("LastEnterRoom", roomId);
            }
            if(Define.QuickEnterRoomList.Contains(roomId))
            {
                PlayerPrefs.SetInt("LastEnterRoomQuick", roomId);
            }
            requestSitDown child = new requestSitDown(callBackJs);
            if (child.result == 0)
            {
                MonoSingleton<Main>.Instance().ChangeGameStatus(GameStatus.GameStatus_Reconnected);
            }
            else
            {
                PopObj view;
                view = new PopObj();
                view.Type = PopType.Button1PopView;
                
                // Known refusals map to their own text keys. Any other result falls back to
                // TEXT_ROOMDATA_ERROR. FULL_OF_PEOPLE uses a literal text as its key.
                switch (child.result)
                {
                    case FrameWork.EnterRoomResult.LEVEL_LIMIT:
                        view.TextKey = "TEXT_SITDOWN_ERROR_101";
                        break;
                    case FrameWork.EnterRoomResult.LEVEL_UPPER_LIMIT:
                        view.TextKey = "TEXT_SITDOWN_ERROR_102";
                        break;
                    case FrameWork.EnterRoomResult.GOLD_LIMIT:
                        view.TextKey = "TEXT_SITDOWN_ERROR_103";
                        break;
                    case FrameWork.EnterRoomResult.TOKEN_LIMIT:
                        view.TextKey = "TEXT_SITDOWN_ERROR_104";
                        break;
                    case FrameWork.EnterRoomResult.FULL_OF_PEOPLE:
                        view.TextKey = "房间人坐满了";
                        break;
                    default:
                        view.TextKey = "TEXT_ROOMDATA_ERROR";
                        break;

                }
                // Closing the refusal asks the server to leave, plays the main view tween in
                // reverse and destroys the regular room list UI.
                view.CallBack = (match) =>
                {
                    RequestBackToMain();
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
                    MonoSingleton<UIMgr>.Instance().DestoryUI(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST"));
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(view);
            }
        }, true, true, "", null, 60f);
    }

    public void OnSitDown(JsonObject msg)
    {
        Debug.Log("OnSitDown" + msg);
        GameMgr instance = Singleton<GameMgr>.Instance();
        NGUIDebug.Log("OnSitDown" + msg);
        ON_SitDown child = new ON_SitDown(msg);
        if (msg.ContainsKey("now"))
        {
            Singleton<DragonNestMgr>.Instance().SitDownSendTime = System.DateTime.Now;
        }
        Singleton<FishKingMgr>.Instance().CurFishKingId = -1;
        // The raw message is stored before the chair check. A chairID above 3 still replaces
        // enterRoomJson and resets the fish king id before returning.
        enterRoomJson = msg;

        if (child.chairID > 3)  //超过3
            return;

        RoomTemplate roomTemplate = null;
        GameType roomKindId = GameType.Room_Max;
        // The room kind comes from the room template when the room id is known, and otherwise
        // stays the kind chosen during entry.
        if (TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.CheckAndGet(child.roomID,out roomTemplate))
        {
            roomKindId = (GameType)roomTemplate.KindId;
        }
        else
        {
            roomKindId = instance.RoomKindId;
        }

        // Example: if the previous sit-down was room 1001 and this one is also 1001, the client
        // treats it as a reconnection.
        bool isReconnnet = (lastRoomId == child.roomID);//是否断线重连

        if (Singleton<FishSynchronMgr>.Instance().Fish_SyschronDic == null)  Singleton<FishSynchronMgr>.Instance().Fish_SyschronDic = new Dictionary<int, Fish>();
        // The server's snapshot of fish to resync replaces FishSynchronMgr's dictionary outright.
        Singleton<FishSynchronMgr>.Instance().Fish_SyschronDic = child.SyschroFish;
        lastRoomId = child.roomID;

        instance.RoomId = lastRoomId;
        instance.RoomKindId = roomKindId;

        instance.ClrearList();
        instance.TableId = child.tableId;
        instance.Self.ChairId = child.chairID;
        instance.Self.CurSkill.skillId = child.skillID;
        instance.Self.CurSkill.isGetFromBuy = child.isBuy;
        instance.CurSenceId = child.senceID;
        // Room 1050 takes its owner uid and total fish score from the push. Room 1100 copies gun
        // value limits, table name and entry hour and minute into CashCowMgr.
        if (instance.RoomId == 1050)
        {
            Singleton<InviteRoomMgr>.Instance().OwnerUid = child.ownerUid;
            Singleton<InviteRoomMgr>.Instance().OnCalculation(child.totalFishScore);
        }
        else if(instance.RoomId == 1100)
        {
            Singleton<CashCowMgr>.Instance().CurGunValue = Utils.GetInt(msg, "defaultGunValue");
            Singleton<CashCowMgr>.Instance().TableName = Utils.GetString(msg, "tableName");
            Singleton<CashCowMgr>.Instance().MinGunValue = Utils.GetInt(msg, "minGunValue");
            Singleton<CashCowMgr>.Instance().MaxGunValue = Utils.GetInt(msg, "maxGunValue");
            Singleton<CashCowMgr>.Instance().EnterHour = Utils.GetInt(msg, "hour");
            Singleton<CashCowMgr>.Instance().EnterMinute = Utils.GetInt(msg, "minute");
        }

        // Queued UI actions from before the sit-down are dropped before the new player list is
        // built.
        UIPopBase.ClearAction();

        instance.RefreshPlyerList(child.playerlist_msg);

        if (roomKindId == GameType.NineTw_Room)//刷新九层塔层级信息
        {
            // Tower rooms copy layer, kill count, total and current fish kind from NineTwInfo,
            // with -1 for missing keys, and record the table id.
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurLayer = Utils.GetInt(child.NineTwInfo, "layer", -1);
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.RemainedNum = Utils.GetInt(child.NineTwInfo, "killed", -1);
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.TotalNum = Utils.GetInt(child.NineTwInfo, "total", -1);
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurFishType = Utils.GetInt(child.NineTwInfo, "currentFishKind", -1);
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.TableId = instance.TableId;
        }

        switch (roomKindId)
        {
            case GameType.Boss_room:
            case GameType.Prize_Room:
            case GameType.Regular_Room:
            case GameType.Free_Room:
            case GameType.Inivite_Room:
            case GameType.Match_Room:
            case GameType.Nuclear_War:
            case GameType.DragonNest_Room:
            case GameType.NineTw_Room:
            case GameType.CashCow_Room:
                Singleton<DragonNestMgr>.Instance().FromStateTime = child.fromStateTime;
                // Fish room kinds load the FishGame scene. When LoadSceneRightNow returns false,
                // this method enters the room itself and shows the skip overlay unless
                // reconnecting; when it returns true, EnterFishRoom is not called here. Major and
                // Pop rooms set IsPlaying only in their scene-load callback.
                if (!MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("FishGame", null, true))
                {
                    if (!isReconnnet)
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISKIP).GetComponent<UISkip>().Set(true);
                    EnterFishRoom(isReconnnet);
                }
                break;
            case GameType.Major_Room:
                MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("MajorGame", delegate { Singleton<GameMgr>.Instance().IsPlaying = true; }, true);
                break;
            case GameType.Pop_Room:
                PopGame.PopGameMgr.Instance().CurMaxLevel = child.popGameLevelId;
                PopGame.PopGameMgr.Instance().CurSelectLevel = child.popGameLevelId;
                PopGame.PopGameMgr.Instance().CurRewardLevel = child.popGameRewardLevelId;
                MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("PopGame", delegate { Singleton<GameMgr>.Instance().IsPlaying = true; }, true);
                break;
            default: return;
        }
    }

    public void EnterFishRoom(bool isReconnet = false)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        // IsPlaying turns on first, which opens every handler gated on it. Room views are then
        // opened per kind, with the reconnect flag passed along; kinds not listed open no view
        // here.
        instance.IsPlaying = true;
        MonoSingletonDes<GunMgr>.Instance().InitGunMgr();
        switch (instance.RoomKindId)
        {
            case GameType.Inivite_Room:
            case GameType.Match_Room:
            case GameType.NineTw_Room:
            case GameType.Regular_Room:
                Utils.Notify(UIGameMsgType.UINotify_Open_RegularRoom, isReconnet);
                break;
            case GameType.Boss_room:
                Utils.Notify(UIGameMsgType.UINotify_Open_BossRoom, isReconnet);
                break;
            case GameType.Prize_Room:
            case GameType.Free_Room:
                Utils.Notify(UIGameMsgType.UINotify_Open_GrandPrixRoomView, isReconnet);
                break;
            case GameType.Nuclear_War:
                Utils.Notify(UIGameMsgType.UINotify_Open_NuclearWarRoom, isReconnet);
                break;
            case GameType.CashCow_Room:
                Utils.Notify(UIGameMsgType.UINotify_Open_CashCowRoom, isReconnet);
                break;
            case GameType.DragonNest_Room:
                Utils.Notify(UIGameMsgType.UINotify_Open_DragonNestRoom, isReconnet);
                break;

        }
        if (!m_synchroning)
        {
            m_synchroning = true;
            // Sync starts only if it is not already running. The sync indicator is skipped in a
            // dragon nest room whose progress is LastAttack, though the flag is still set.
            if (instance.RoomKindId != GameType.DragonNest_Room || Singleton<DragonNestMgr>.Instance().CurDragonProgress != DragonProgress.LastAttack)
            {
                Utils.Notify(UIGameMsgType.UINotify_Synchroning_Fishs, true);
            }

        }

        instance.CreateAllRobot();


        // loadSceneDone tells the server the scene is ready. It uses the table, chair and room
        // from the saved sit-down message and the current scene enum as an int for sceneID.
        if (enterRoomJson != null)
        {
            Singleton<FishDeadActionMgr>.Instance().Refresh(enterRoomJson);
            JsonObject msg = new JsonObject();
            msg["tableID"] = enterRoomJson["tableID"];
            msg["chairID"] = enterRoomJson["chairID"];
            msg["sceneID"] = (int)instance.CurScene;
            msg["roomID"] = enterRoomJson["roomID"];

            MonoSingleton<Net>.Instance().Request(RequestPro.loadSceneDone, msg,(o)=> { }, true, true, "", null, 60f);
        }
    }

    //新玩家进入房间
    public void OnNewPlayerEnter(JsonObject msg)
    {
        // A new player is always added to GameMgr, so the roster stays complete even before
        // IsPlaying. The UI is notified only while playing.
        GameMgr instance = Singleton<GameMgr>.Instance();
        Player player = new Player();
        player.SetPlayerData(msg);
        instance.AddPlayer(player);
        if (!instance.IsPlaying)
            return;

        instance.Notify(UIGameMsgType.UINotify_New_Player_Enter, player);
    }

    //竞技场切换比赛
    public void ChangeTab()
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        JsonObject jsObj = new JsonObject();
        jsObj["uid"] = instance.Self.Uid;
        jsObj["roomID"] = instance.RoomId;
        jsObj["tableID"] = instance.TableId;
        MonoSingleton<Net>.Instance().Request(RequestPro.ChangeTab, jsObj, (jo) =>
        {
            GetChangeTabMes res = new GetChangeTabMes(jo);
            // A switch goes ahead only when the result is 0 and a real table is returned. The
            // client first leaves the current room, and only inside that leave reply sits down at
            // the new room, table and frame.
            if (res.result == 0 && res.tableID != -1)
            {
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(() => {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(res.roomId, null, res.tableID, res.gameFrameId);
                }, true);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
            }
        }, true, true, "", null, 60f);
    }
    public void RequestFireToSerVer(Bullet bullet)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.HasPlayer(bullet.ChairId))
            return;
        // Shots are sent only for a seated chair that is either the player or a robot.
        if (!instance.GetPlayer(bullet.ChairId).IsPlayer && !instance.GetPlayer(bullet.ChairId).IsRobot)
        {
            Debuger.LogError("@FireToSerVer =============== " + bullet.ChairId);
            return;
        }

        // Clearing first matters because rageSkillId is set only some of the time. Without it, a
        // plain shot would still carry the previous shot's rage skill id.
        shootMsg.Clear();
        shootMsg["gunAngle"] = bullet.Angle;
        shootMsg["gunType"] = bullet.EquipmentId;
        shootMsg["gunValue"] = bullet.Rate;
        shootMsg["tableID"] = instance.TableId;
        shootMsg["chairID"] = bullet.ChairId;
        shootMsg["roomID"] = instance.RoomId;
        shootMsg["gunID"] = bullet.Id;
        shootMsg["clickPos"] = bullet.ClickPos;
        shootMsg["isLockState"] = bullet.isLockState;
        shootMsg["robotLockItem"] = bullet.RobotLockItem;
        if (bullet.RageSkill != null)
        {
            shootMsg["rageSkillId"] = bullet.RageSkill.ID;
        }
        MonoSingleton<Net>.Instance().Request(RequestPro.gunShoot, shootMsg, null, false, true, "", null, 60f);
    }

    public void RequestSkillToSerVer(Bullet bullet)
    {
        // Only a seat whose IsPlayer is true can send a skill. A fresh payload is built here
        // instead of the shared shootMsg.
        if (!Singleton<GameMgr>.Instance().GetPlayer(bullet.ChairId).IsPlayer)
        {
            Debuger.LogError("@SkillToSerVer =============== " + bullet.ChairId);
            return;
        }
        JsonObject shootMsg = new JsonObject();
        shootMsg["gunAngle"] = bullet.Angle;
        shootMsg["tableID"] = Singleton<GameMgr>.Instance().TableId;
        shootMsg["chairID"] = bullet.ChairId;
        shootMsg["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        shootMsg["distance"] = bullet.ClickDistance;
        Debuger.Log("SkillSystem = shootMsg：" + shootMsg.ToString());
        MonoSingleton<Net>.Instance().Request(RequestPro.gunSkill, shootMsg, (js) =>
       {
           Debuger.Log("SkillSystem  = shootMsgCallBack：" + js.ToString());
           // A result of 0 marks the seat's skill as ENDed and refreshes the skill UI, but only if
           // that chair is still seated when the reply comes back.
           if (Utils.GetInt(js, "result") == 0)
           {
               if (Singleton<GameMgr>.Instance().HasPlayer(bullet.ChairId))
               {
                   Singleton<GameMgr>.Instance().GetPlayer(bullet.ChairId).CurSkill.curType = EN_SKILL_STATUS.END;
                   Utils.Notify(UIGameMsgType.UINotify_Refresh_SKill, bullet.ChairId);
               }

           }
       }, false, true, "", null, 60f);
    }

    public void OnQuitFromRoom(Action afterLogOut = null, bool needClearFish = true)
    {
        // Local room state is cleared inside try, so an exception is logged and the leave request
        // is still sent. RoomId and TableId are set to int.MaxValue as the out-of-room value.
        try
        {
            GameMgr instance = Singleton<GameMgr>.Instance();
            instance.ClrearList();  
            Singleton<GloryMgr>.Instance().Clear(); 
            if (instance.Self.CurSkill != null)
            {
                instance.Self.CurSkill.Clear();
            }
            if (instance.Self.CurRageSkill != null)
            {
                instance.Self.CurRageSkill.Clear();
            }
            Singleton<RobotMgr>.Instance().DeleteAll();
            UIPopBase.ClearAction();
            instance.IsPlaying = false;
            instance.RoomId = int.MaxValue;
            instance.TableId = int.MaxValue;
            Singleton<Equipments>.Instance().IsSkilling = false;
            // A false needClearFish skips the Player_Quit_Room notification.
            if (needClearFish)
            {
                Utils.Notify(UIGameMsgType.UINotify_Player_Quit_Room);
            }
        }
        catch(System.Exception ex)
        {
            Debug.LogError("离开房间错误" + ex);
        }
        finally
        {
            // The guide state is reset even when local cleanup fails.
            Singleton<GuideMgr>.Instance().GuideQuery = new Queue<GuidePage>();//为了快速出入房间，前者引导入队列未到达自己时就离开
            Singleton<GuideMgr>.Instance().m_curGuidePage = GuidePage.None;//保险起见

            // afterLogOut runs only when the server's leaveRoom reply arrives, not at the time of
            // this call.
            MonoSingleton<Net>.Instance().Request(RequestPro.leaveRoom, new JsonObject(), (js) =>
            {
                if (afterLogOut != null)
                {
                    afterLogOut();
                }
            }, false, true, "", null, 60f);
        }
    }

    public void OnSomeoneQuit(JsonObject usr_msg)
    {
        // The chair is removed from GameMgr before the UI is told which chair left.
        int chairId = new ON_UserLeaveRoom(usr_msg).chairId;
        GameMgr instance = Singleton<GameMgr>.Instance();
        instance.RemovePlayer(chairId);
        instance.Notify(UIGameMsgType.UINotify_Player_Quit, chairId);
    }

    public void OnRefreshFish(JsonObject fish_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)//你离开了，消息服务器还是来了应答
            return;

        // A refresh uses the same message shape as a deletion. Seat resources are updated only for
        // the keys present, and gold is ignored in free and prize rooms, where chips are the
        // balance.
        ON_DELETEFISH obj = new ON_DELETEFISH(fish_msg);

        List<object> list_msg = obj.list;
        int chairId = obj.chairId;
        if (instance.HasPlayer(chairId))
        {
            Player other = instance.GetPlayer(chairId);
            if (fish_msg.ContainsKey("gold") && instance.RoomKindId != GameType.Free_Room && instance.RoomKindId != GameType.Prize_Room)
            {
                other.Money = obj.money;
            }
            if (fish_msg.ContainsKey("score"))
            {
                other.Score = obj.score;
            }
            if (fish_msg.ContainsKey("token"))
            {
                other.Chips = obj.chips;
            }
            if (fish_msg.ContainsKey("exp"))
            {
                other.Exp = obj.exp;
            }

            if (fish_msg.ContainsKey("nuclear"))
            {
                other.NuclearEnergy = obj.nuclear;
            }

            if (fish_msg.ContainsKey("armorBreakScore"))
            {
                other.NestArrowValue = obj.arrowValue;
            }

            if (obj.actionList.Count > 0)
            {
                obj.actionList.ForEach((a) =>
                {
                    EffectMngr.Instance().OnActionStart(obj.chairId, a);
                });
            }

            // The skill and rage values below apply only in regular rooms, and only to a seat
            // whose IsPlayer is true.
            if (instance.IsInRegularRooms && other.IsPlayer)  //房间内技能飘分
            {
                if (obj.rageSkillValue > 0 && other.CurRageSkill != null)
                {
                    other.CurRageSkill.energy = obj.rageSkillValue;
                }

                if (obj.skillID > 0 && TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic.CheckID(obj.skillID))
                {
                    BulletSkillMessage skillMsg = instance.GetPlayer(obj.chairId).CurSkill;
                    skillMsg.skillId = obj.skillID;
                    skillMsg.curType = EN_SKILL_STATUS.ACTIVE;
                    skillMsg.isGetFromBuy = false;
                    skillMsg.skillRate = obj.skillRate;
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_SKill, obj.chairId);
                }
            }
            if (instance.RoomId == 1050)
            {
                Singleton<InviteRoomMgr>.Instance().TotalFishScore = obj.totalFishScore;
            }
        }
        // gunValue starts as the message's total rate, and totalGold adds up each fish's payout
        // during the loop. Both feed the win popup after the loop.
        Dictionary<int, GameObject> fid_dictionary = FishPoolMngr.Instance().Fish_ID_Dictionary;
        int gunValue = obj.totleRate;
        int totalGold = 0;
        bool isBossFishAlive = false;
        bool isBigAward = false;
        foreach (SimpleJson.JsonObject child in list_msg)
        {
            Fish fish = new Fish();
            fish.ChairId = chairId;
            fish.FishId = Convert.ToInt32(child["fishID"]);
            // Ids unknown to the pool, inactive objects and fish already marked dead are skipped,
            // so a repeated message cannot pay out twice.
            if (!fid_dictionary.ContainsKey(fish.FishId))
                continue;
            GameObject gameObj = fid_dictionary[fish.FishId];
            NormalFish normalFish = gameObj.GetComponent<NormalFish>();
            fish.FishType = normalFish.FishType;

            if (!gameObj.gameObject.activeInHierarchy || normalFish.IsFishDead)
                continue;

            // For the local user, catching a fish whose template FishExpMin is 40 or more, or any
            // bomb, sets isBossFishAlive. That flag later refreshes the lottery state.
            if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId) && TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fish.FishType].FishExpMin >= 40)
            {
                isBossFishAlive = true;
            }
            // Every fish except Fish_Boss_Dragon is marked dead here, so the dragon can appear in
            // later refresh messages.
            if (fish.FishType != FishType.Fish_Boss_Dragon)
                normalFish.IsFishDead = true;

            int money = 0;
            // Room 1070 pays out in the "nuclear" field and every other room in "gold".
            if (instance.RoomId == 1070)
            {
                money = Utils.GetInt(child, "nuclear");
            }
            else
            {
                money = Utils.GetInt(child,"gold");
            }
            totalGold += money;

            if (fish.FishType == FishType.Fish_Boss_Dragon && Utils.GetInt(child, "offset") != 0)
            {
                EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, Utils.GetInt(child, "offset"), fish.FishType);
            }
            if (fish.FishType == FishType.Fish_PearlOyster)
            {
                EffectMngr.Instance().CreateLuckPearlEffect(fish.ChairId);
            }
            if (fish.FishType == FishType.local_Bomb)//局部炸弹
            {
                List<Fish> fishList = new List<Fish>();
                if (child.ContainsKey("fish"))
                {
                    // A local bomb lists the ids it destroys. Ids unknown to the pool are dropped
                    // before OnLocalBombDie receives the list.
                    List<object> ff = child["fish"] as List<object>;

                    foreach (object f in ff)
                    {
                        Fish info = new Fish();
                        info.ChairId = chairId;
                        info.FishId = Convert.ToInt32(f);
                        if (!fid_dictionary.ContainsKey(info.FishId))
                            continue;
                        GameObject childobj = fid_dictionary[info.FishId];
                        info.FishType = childobj.GetComponent<NormalFish>().FishType;
                        fishList.Add(info);
                    }
                }
                FishPoolMngr.Instance().OnLocalBombDie(fish, fishList, money);
                if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId))
                {
                    isBossFishAlive = true;
                }
            }
            if (fish.FishType == FishType.fullScreen_Bomb ||fish.FishType == FishType.YQS_Fish_AllBomb)//全屏炸弹
            {
                FishPoolMngr.Instance().OnFullScreenBombDie(fish, money, 0);
                if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId))
                {
                    isBossFishAlive = true;
                }
            }
            else if (fish.FishType == FishType.fixScreen_Bomb)//定屏炸弹
            {
                int time = Convert.ToInt32(child["time"]);
                FishPoolMngr.Instance().OnFixScreenBombDie(fish, time,(int)money);
            }

            if (child.ContainsKey("item"))
            {
                List<Item> hjfitems = new List<Item>();
                List<object> tmp = child["item"] as List<object>;
                int delayShowAward = 0;
                int tmpCout = tmp.Count;
                foreach (object j in tmp)
                {
                    JsonObject js = new JsonObject();
                    js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(j.ToString());
                    JsonObject item = new JsonObject();
                    item["Id"] = Convert.ToInt32(js["itemID"]);
                    item["nums"] = Convert.ToInt32(js["num"]);
                    
                    // Item 10001 only flags the fish as a critical kill. Items 4021, 4014, 4020
                    // and 2001 are collected for the delayed matrix pop. Everything else flies to
                    // the seat, with a delay index that rises by one per item.
                    if (Convert.ToInt32(js["itemID"]) == 10001)
                    {
                        normalFish.mIsCritical = true;
                    }
                    else if (Convert.ToInt32(js["itemID"]) == 4021 || Convert.ToInt32(js["itemID"]) == 4014 ||
                           Convert.ToInt32(js["itemID"]) == 4020 || Convert.ToInt32(js["itemID"]) == 2001)
                    {
                        hjfitems.Add(new Item(Utils.GetInt(item, "Id"), Utils.GetInt(item, "nums")));
                    }
                    else
                    {
                        EffectMngr.Instance().RoundFlyToPlayer(new Item(Utils.GetInt(item, "Id", -1), Utils.GetInt(item, "nums", -1)), chairId, gameObj.transform.position, delayShowAward++, tmpCout, false);
                    }
                }

                if (hjfitems.Count > 0)
                {
                    // The pop waits 2.5 s when gold was won and the rate is above 40, and 1.5 s
                    // otherwise. totalGold at this point covers only the fish handled so far.
                    if (totalGold > 0 && gunValue > 40)
                    {
                        StartCoroutine(DelayPopBomb(hjfitems, chairId, 2.5f));
                    }
                    else
                    {
                        StartCoroutine(DelayPopBomb(hjfitems, chairId, 1.5f));
                    }
                }
            }
            
            // Fish types 25 to 34 that carry similarType trigger the similar-fish bomb and return
            // from the whole method. Fish later in the list and the win popup are then not
            // processed.
            if ((int)fish.FishType >= 25 && (int)fish.FishType <= 34)
            {
                if (child.ContainsKey("similarType"))
                {
                    FishType similarType = (FishType)Utils.GetInt(child, "similarType");

                    FishPoolMngr.Instance().OnSimilarBombDie(fish, similarType, money);
                    return;
                }
            }

            GameObject dragonObj = FishPoolMngr.Instance().Fish_ID_Dictionary[fish.FishId];
            dragonObj.GetComponent<ISwimObj>().hunterID = fish.ChairId;
            if (fish.FishType == FishType.Fish_Boss_Dragon)
                dragonObj.GetComponent<FishBossDragon3D>().GoldFall(money);
        }

        if (instance.CheckUserPlayerChairId(chairId))
        {
            if (instance.IsInRegularRooms)
            {
                if (obj.isSkill)
                {
                    if (obj.skillGold > 0)
                    {
                        // A skill hit replaces the rate with 41 plus skill gold divided by the gun
                        // rate, using integer division. Example: 5000 gold at rate 100 gives 41 +
                        // 50 = 91. A positive skillGold therefore always gives a value above 40.
                        gunValue = 41 + obj.skillGold / instance.Self.CurGunRate;
                        totalGold = obj.skillGold;
                        if (!isBossFishAlive)
                        {
                            isBossFishAlive = true;
                        }
                    }
                    else if (obj.skillGold == 0)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SKILL_HIT_NONE");
                    }
                }
                if (!isBigAward)
                {
                    Singleton<UIPopsMgr>.Instance().StrategyOfPop(gunValue, totalGold, false, false);
                }
                if (isBossFishAlive)
                {
                    Singleton<LotteryMgr>.Instance().ReGetLotteryState();
                }
            }
            //比赛场
            if (instance.RoomId == 1070)
            {
                Singleton<UIPopsMgr>.Instance().StrategyOfPop(gunValue, totalGold, false, false);
            }
        }
    }
    public void OnDeletFish(JsonObject fish_msg, bool isbossfish = false)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        // Drops results that arrive after leaving the room.
        if (!instance.IsPlaying)//你离开了，消息服务器还是来了应答
            return;

        Fish fish = new Fish();
        float fishBet = 0;
        // fishBet is overwritten for each entry, so after the loop it holds the last fish's bet.
        // That bet decides the double-reward flag in the summary pop.
        ON_DELETEFISH obj = new ON_DELETEFISH(fish_msg);

        List<object> list_msg = obj.list;
        int chairId = obj.chairId;
        if (instance.HasPlayer(chairId))
        {
            Player other = instance.GetPlayer(chairId);
            if (fish_msg.ContainsKey("gold") && instance.RoomKindId != GameType.Free_Room && instance.RoomKindId != GameType.Prize_Room)
            {
                other.Money = obj.money;
            }
            if (fish_msg.ContainsKey("score"))
            {
                other.Score = obj.score;
            }
            if (fish_msg.ContainsKey("token"))
            {
                other.Chips = obj.chips;
            }
            if (fish_msg.ContainsKey("exp"))
            {
                other.Exp = obj.exp;
            }

            if (fish_msg.ContainsKey("nuclear"))
            {
                other.NuclearEnergy = obj.nuclear;
            }
            if (obj.actionList.Count > 0)
            {
                obj.actionList.ForEach((a) =>
                {
                    EffectMngr.Instance().OnActionStart(obj.chairId, a);
                });
            }

            if (instance.IsInRegularRooms && other.IsPlayer)  //房间内技能飘分
            {
                if (obj.rageSkillValue > 0 && other.CurRageSkill != null)
                {
                    other.CurRageSkill.energy = obj.rageSkillValue;
                }

                if (obj.skillID > 0 && TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic.CheckID(obj.skillID))
                {
                    BulletSkillMessage skillMsg = instance.GetPlayer(obj.chairId).CurSkill;
                    skillMsg.skillId = obj.skillID;
                    skillMsg.curType = EN_SKILL_STATUS.ACTIVE;
                    skillMsg.isGetFromBuy = false;
                    skillMsg.skillRate = obj.skillRate;
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_SKill, obj.chairId);
                }
            }
            if (instance.RoomId == 1050)
            {
                Singleton<InviteRoomMgr>.Instance().TotalFishScore = obj.totalFishScore;
            }
        }
        Dictionary<int, GameObject> fid_dictionary = FishPoolMngr.Instance().Fish_ID_Dictionary;
        int gunValue = obj.totleRate;
        int totalGold = 0;
        bool isCashRoom = instance.RoomId == 1100;
        bool cashFishEffect = false;
        bool isBossFishAlive = false;
        bool isBigAward = false;
        foreach (SimpleJson.JsonObject child in list_msg)
        {
            Fish temp = new Fish();
            temp.ChairId = chairId;
            temp.FishId = Convert.ToInt32(child["fishID"]);
            fishBet = Utils.GetFloat(child, "fishBet");
            List<Item> items = new List<Item>();

            // Room 1100 shows the pillar effect once per message, on the first fish known to the
            // pool. Its value is gunValue times the message's gunValue. Example: 10 times 5 gives
            // 50.
            if (!cashFishEffect && isCashRoom)
            {
                if (fid_dictionary.ContainsKey(temp.FishId))
                {
                    cashFishEffect = true;
                    EffectMngr.Instance().CreatePillarOnPlayr(chairId, gunValue, gunValue * obj.gunValue);
                }
            }
            if (!fid_dictionary.ContainsKey(temp.FishId))
                continue;
            GameObject gameObj = fid_dictionary[temp.FishId];
            NormalFish normalFish = gameObj.GetComponent<NormalFish>();
            temp.FishType = normalFish.FishType;

            if (!gameObj.gameObject.activeInHierarchy || normalFish.IsFishDead)
                continue;

            if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId) && TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)temp.FishType].FishExpMin >= 40)
            {
                isBossFishAlive = true;
            }
            // In this path every fish is marked dead, including dragons.
            normalFish.IsFishDead = true;

            int money = 0;
            // Rooms 1070 and 1100 pay out in "nuclear"; all other rooms use "gold".
            if (instance.RoomId == 1070 || instance.RoomId == 1100)
            {
                money = Utils.GetInt(child, "nuclear");
            }
            else
            {
                money = Utils.GetInt(child, "gold");
            }
            totalGold += money;

            if (temp.FishType == FishType.local_Bomb||temp.FishType == FishType.YQS_Fish_LimitedBomb)//局部炸弹
            {
                List<Fish> fishList = new List<Fish>();
                if (child.ContainsKey("fish"))
                {
                    List<object> ff = child["fish"] as List<object>;

                    foreach (object f in ff)
                    {
                        Fish info = new Fish();
                        info.ChairId = chairId;
                        info.FishId = Convert.ToInt32(f);
                        if (!fid_dictionary.ContainsKey(info.FishId))
                            continue;
                        GameObject childobj = fid_dictionary[info.FishId];
                        info.FishType = childobj.GetComponent<NormalFish>().FishType;
                        fishList.Add(info);
                    }
                }

                if (temp.FishType == FishType.YQS_Fish_LimitedBomb)
                {
                    // A limited bomb also carries "win" grid positions and a localBet multiplier.
                    // Example: localBet 3 with message gunValue 10 sends 30 as its payout value.
                    List<object> winPos = child["win"] as List<object>;
                    List<int> xyTmp = new List<int>();
                    var ie = winPos.GetEnumerator();
                    int localBet = Utils.GetInt(child, "localBet");
                    while (ie.MoveNext())
                    {
                        xyTmp.Add(Convert.ToInt32(ie.Current));
                    }
                    FishPoolMngr.Instance().OnCashCowLocalBombDie(temp, fishList, xyTmp, localBet*obj.gunValue,gunValue*obj.gunValue);
                }
                else
                {
                    FishPoolMngr.Instance().OnLocalBombDie(temp, fishList, money);
                }

                if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId))
                {
                    isBossFishAlive = true;
                }
            }
            if (temp.FishType == FishType.fullScreen_Bomb || temp.FishType == FishType.YQS_Fish_AllBomb)//全屏炸弹
            {
                FishPoolMngr.Instance().OnFullScreenBombDie(temp, money,obj.gunValue);
                if (!isBossFishAlive && instance.CheckUserPlayerChairId(chairId))
                {
                    isBossFishAlive = true;
                }
            }
            else if (temp.FishType == FishType.fixScreen_Bomb)//定屏炸弹
            {
                int time = Convert.ToInt32(child["time"]);
                FishPoolMngr.Instance().OnFixScreenBombDie(temp, time, (int)money);
            }

            if (child.ContainsKey("item"))
            {
                // In CashCow rooms, only item 4012 is shown, as energy flying to the seat, which
                // also charges that seat's gun. Other items in that room produce no effect here.
                if (instance.RoomKindId == GameType.CashCow_Room)
                {
                    List<object> tmpList = child["item"] as List<object>;
                    var ie = tmpList.GetEnumerator();
                    while (ie.MoveNext())
                    {
                        JsonObject js = new JsonObject();
                        js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(ie.Current.ToString());

                        int itemId = Convert.ToInt32(js["itemID"]);
                        int itemNum = Convert.ToInt32(js["num"]);
                        if (itemId == 4012)
                        {
                            EffectMngr.Instance().EnergyFlyToPlayer(new Item(itemId, itemNum), normalFish.transform.position, chairId);
                            MonoSingletonDes<GunMgr>.Instance().OnGetEnergy(chairId);
                        }
                    }
                }
                else
                {
                    List<object> tmp = child["item"] as List<object>;
                    List<Item> hjfitems = new List<Item>();
                    int delayShowAward = 0;
                    int tmpCout = tmp.Count;
                    foreach (object j in tmp)
                    {
                        JsonObject js = new JsonObject();
                        js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(j.ToString());
                        JsonObject item = new JsonObject();
                        item["Id"] = Convert.ToInt32(js["itemID"]);
                        item["nums"] = Convert.ToInt32(js["num"]);
                        if (Convert.ToInt32(js["itemID"]) == 10001)
                        {
                            normalFish.mIsCritical = true;
                        }
                        else if (EffectMngr.Instance().isInLargePowerFishAwardAnimation)
                        {
                            EffectMngr.Instance().itemsInLargePowerFishAwardAnimation.Add(new Item(Utils.GetInt(item, "Id"), Utils.GetInt(item, "nums")));
                        }
                        else if (Convert.ToInt32(js["itemID"]) == 4022 ||Convert.ToInt32(js["itemID"]) == 4021 || Convert.ToInt32(js["itemID"]) == 4014 ||
                            Convert.ToInt32(js["itemID"]) == 4020 || Convert.ToInt32(js["itemID"]) == 2001)
                        {

                            // Items 4022, 4021, 4014, 4020 and 2001 go to the delayed matrix pop
                            // unless the fish's bet passes the HongYunDangTou check. In that case
                            // only 4021 and 4014 are kept for the award animation. The fly count
                            // drops by one for each of them either way.
                            if (!HongYunDangTouMgr.Instance().Check(fishBet))
                            {
                                hjfitems.Add(new Item(Utils.GetInt(item, "Id", -1), Utils.GetInt(item, "nums", -1)));
                            }
                            else
                            {
                                if (Convert.ToInt32(js["itemID"]) == 4021 || Convert.ToInt32(js["itemID"]) == 4014)
                                {
                                    items.Add(new Item(Utils.GetInt(item, "Id", -1), Utils.GetInt(item, "nums", -1)));
                                }
                            }
                            tmpCout--;
                        }
                        else
                        {
                            EffectMngr.Instance().RoundFlyToPlayer(new Item(Utils.GetInt(item, "Id", -1), Utils.GetInt(item, "nums", -1)), chairId, gameObj.transform.position, delayShowAward++, tmpCout, false);
                        }

                        // Item 8201 dropped by a Fish_Huafei opens the fall effect UI. The VIP
                        // check picks which of its two child effects is visible.
                        if (Convert.ToInt32(js["itemID"]) == 8201 && temp.FishType == FishType.Fish_Huafei)//互斥
                        {
                            GameObject refundview = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHUAFEIFALL);
                            Utils.SetActive(refundview.transform.Find("Huafeidiaoluo_effect_011"), Utils.CheckHFVip());
                            Utils.SetActive(refundview.transform.Find("Huafeidiaoluo_effect_012"), !Utils.CheckHFVip());
                        }
                    }

                    if (hjfitems.Count > 0)
                    {
                        if (totalGold > 0 && gunValue > 40)
                        {
                            StartCoroutine(DelayPopBomb(hjfitems, chairId, 1f));
                        }
                        else
                        {
                            StartCoroutine(DelayPopBomb(hjfitems, chairId, 0f));
                        }
                    }
                }
            }
            // In room 1090, a kill of the tower's current fish kind updates RemainedNum from the
            // message's killedFish value.
            if (fish_msg.ContainsKey("killedFish") && instance.RoomId == 1090&& (int)temp.FishType == Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurFishType)
            {
                Singleton<NineTowerMgr>.Instance().SelfNineInfo.RemainedNum = Utils.GetInt(fish_msg, "killedFish");
                Utils.Notify(UIGameMsgType.UINotify_Refresh_NineTwKillF);
            }

            if ((int)temp.FishType >= 25 && (int)temp.FishType <= 34)
            {
                if (child.ContainsKey("similarType"))
                {
                    FishType similarType = (FishType)Utils.GetInt(child, "similarType");
                    int similarBet = Utils.GetInt(child, "similarBet");

                    FishPoolMngr.Instance().OnSimilarBombDie(temp, similarType, money);
                    return;
                }
            }
            else if ((int)temp.FishType >= 107 && (int)temp.FishType <= 116)
            {
                if (child.ContainsKey("similarType")&& child.ContainsKey("similarBet"))
                {
                    FishType similarType = (FishType)Utils.GetInt(child, "similarType");
                    int similarBet = Utils.GetInt(child, "similarBet");
                    FishPoolMngr.Instance().OnCashCowSimilarBombDie(temp, similarType, similarBet * obj.gunValue, gunValue * obj.gunValue);
                    EffectMngr.Instance().CreateParticleEffect(normalFish.transform.position, EN_PREFAB_TYPE.TONGLEIZHADAN_EFFECT_01);
                    return;
                }
            }
            else if (temp.FishType == FishType.YQS_Fish_CoralReefs)
            {
                // A coral reef with deadType resolves a second fish. It then either chains a
                // similar bomb at the first victim's position and returns, or kills that fish
                // directly.
                if (child.ContainsKey("deadType"))
                {
                    Fish item = new Fish();
                    item.FishId = temp.FishId;
                    item.ChairId = chairId;
                    item.FishType = (FishType)Utils.GetInt(child, "deadType");
                    var firstDead = FishPoolMngr.Instance().OnCashCowCoralReefDie(temp, item, money);
                    if (child.ContainsKey("similarType") && child.ContainsKey("similarBet"))
                    {
                        FishType similarType = (FishType)Utils.GetInt(child, "similarType");
                        int similarBet = Utils.GetInt(child, "similarBet");
                        FishPoolMngr.Instance().OnCashCowSimilarBombDie(temp, similarType, (int)money, gunValue * obj.gunValue);
                        EffectMngr.Instance().CreateParticleEffect(firstDead.position, EN_PREFAB_TYPE.TONGLEIZHADAN_EFFECT_01);
                        return;
                    }
                    else
                    {
                        FishPoolMngr.Instance().OnhitDie(item, (int)money, true, false);
                    }
                }
            }

         
            // A fish king kill outside room 1090 marks the king dead. It opens the killed popup
            // only for the local chair, and also queries gold king info when the local user caught
            // FishKing_Gold.
            if (instance.RoomId != 1090&& FishPoolMngr.Instance().FishKingList.Contains(temp.FishType))
            {
                if (temp.FishType == FishType.FishKing_Gold && instance.CheckUserPlayerChairId(chairId))
                {
                    Singleton<FishKingMgr>.Instance().GetCurrentInfo(FishType.FishKing_Gold);
                }
                Singleton<FishKingMgr>.Instance().IsAlive = false;
                if (chairId == Singleton<GameMgr>.Instance().Self.ChairId)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPFISHKINGKILLED).GetComponent<UIPopFishKingKilled>().OpenView((int)temp.FishType);
                }
            }
            if (temp.FishType == FishType.Fish_Poker)
            {
                // A poker fish caught by the local user queues the poker action with its bet,
                // payout and items. isBigAward is then set, which suppresses the summary win pop.
                if (child.ContainsKey("poker") && instance.CheckUserPlayerChairId(chairId))
                {
                    JsonObject poker = Utils.GetJson(child, "poker");
                    FishPokerData data = new FishPokerData();
                    data.TypeId = Utils.GetInt(poker, "pokerId");
                    data.Rate = Utils.GetInt(child, "bet");
                    data.Money = money;
                    data.Awards = Item.CreateItemListFromJson(Utils.GetJson(poker, "pokerItem"));
                    FishActionMgr.Instance().Add(() => { FishActionMgr.PlayFishPokerAction(data); });
                    isBigAward = true;
                }
            }
            // A bet that passes the HongYunDangTou check plays the large-power animation for 10 s.
            // The held items are released at 13.5 s when the award list is non-empty, and at 11.5
            // s otherwise. Awards are shown after 9.5 s.
            if (HongYunDangTouMgr.Instance().Check(fishBet))
            {
                float time = 10;
                if (instance.CheckUserPlayerChairId(chairId))
                {
                    EffectMngr.Instance().isInLargePowerFishAwardAnimation = true;
                    EffectMngr.Instance().LargePowerFishAnimation(money, time);
                    FishPoolMngr.Instance().OnhitDie(temp, money);
                    float totalTime = 0;
                    
                    if (items != null && items.Count != 0)
                    {
                        totalTime = time + 3.5f;
                    }
                    else
                    {
                        totalTime = time + 1.5f;
                    }
                    StartCoroutine(DelayShowAward(instance.UIPlayerList[chairId].PosBattrey, totalTime));
                }
                else
                {
                    FishPoolMngr.Instance().OnhitDie(temp, money);
                }
                if (items != null && items.Count != 0)
                {
                    StartCoroutine(EffectMngr.Instance().AwardsShowAnimation(items, temp.ChairId, time - 0.5f));
                }

            }
            else
            {
                FishPoolMngr.Instance().OnhitDie(temp, money);
            }

            instance.Notify(UIGameMsgType.UINotify_Hit_To_Client, temp);
        }

        if (instance.CheckUserPlayerChairId(chairId))
        {
            if (instance.IsInRegularRooms)
            {
                if (obj.isSkill)
                {
                    if (obj.skillGold > 0)
                    {
                        gunValue = 41 + obj.skillGold / instance.Self.CurGunRate;
                        totalGold = obj.skillGold;
                        if (!isBossFishAlive)
                        {
                            isBossFishAlive = true;
                        }
                    }
                    else if (obj.skillGold == 0)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SKILL_HIT_NONE");
                    }
                }
                if (!isBigAward)
                {
                    // The double-reward flag depends on the last entry's fishBet, not on each
                    // fish.
                    bool IsDoubleReward = HongYunDangTouMgr.Instance().Check(fishBet);
                    Singleton<UIPopsMgr>.Instance().StrategyOfPop(gunValue, totalGold, false, IsDoubleReward);
                }
                if (isBossFishAlive)
                {
                    Singleton<LotteryMgr>.Instance().ReGetLotteryState();
                }
            }
            //比赛场
            if (instance.RoomId == 1070)
            {
                bool IsDoubleReward = HongYunDangTouMgr.Instance().Check(fishBet);
                Singleton<UIPopsMgr>.Instance().StrategyOfPop(gunValue, totalGold, false, IsDoubleReward);
            }
        }
    }

    IEnumerator DelayPopBomb(List<Item> bombItem, int cId, float delayTime = 2.5f)
    {
        // Waits the given delay, then hands the items to PopBombMatrixAward with 3 as its last
        // argument.
        yield return new WaitForSeconds(delayTime);
        EffectMngr.Instance().PopBombMatrixAward(bombItem, cId, 3f);
    }
    IEnumerator DelayShowAward(Vector3 v3,float delayTime = 2.8f, bool isBomb = false)
    {
        yield return new WaitForSeconds(delayTime);
        // Releases every item collected during the large-power animation, then empties the list
        // and clears the flag, closing the window opened in OnDeletFish.
        EffectMngr.Instance().PopListAward(EffectMngr.Instance().itemsInLargePowerFishAwardAnimation, 1,Vector3.zero, v3);
        EffectMngr.Instance().itemsInLargePowerFishAwardAnimation.Clear();
        EffectMngr.Instance().isInLargePowerFishAwardAnimation = false;
    }

    public void OnClearFishPool(JsonObject sence_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;
        ON_ClearFISH obj = new ON_ClearFISH(sence_msg);
        // Formation id, boss map and scene id are stored before the notifications, so listeners
        // read the new values.
        m_fisharryId = obj.fishArry;
        m_fishArrayCenter = obj.fishArryBoss;

        instance.CurSenceId = obj.senceId;
        // Room 1100 clears bullets and blocks fire for 7 s on the local gun's timer. The
        // CashCowMgr stop-fire flag is also set, and the gun's fire permission is reset to true.
        // Other rooms get the generic fish-coming notification.
        if (instance.RoomId == 1100)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Clear_To_Client, Singleton<GameMgr>.Instance().CurSenceId);
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_BESPECIALSCENE, false);
            Singleton<CashCowMgr>.Instance().FishFormStopFire = true;
            instance.UIPlayerList[instance.Self.ChairId].m_cashGun.m_stopFireTimer = 7f;
            instance.Notify(UIGameMsgType.UINotify_Clear_Bullet, null);
            instance.UIPlayerList[instance.Self.ChairId].SetCanFire(true);
        }
        else
        {
            instance.Notify(UIGameMsgType.UINotify_Fish_Coming, FishType.Fish_TYPE_NONE);
        }

        instance.Notify(UIGameMsgType.UINotify_FishFormationComeType, m_fisharryId);
        // Hides the sync indicator but leaves m_synchroning unchanged.
        instance.Notify(UIGameMsgType.UINotify_Synchroning_Fishs, false);
    }
    public void OnChangeBossRoomState(JsonObject room_msg)
    {
        Singleton<RoomMgr>.Instance().OnChangeBossRoomState(room_msg);
    }

    public void OnChangePrizeRoomState(JsonObject room_msg)
    {
        Singleton<RoomMgr>.Instance().OnChangePrizeRoomState(room_msg);
    }

    public void OnRefPrizeRankValue(JsonObject room_msg)
    {
        Singleton<RoomMgr>.Instance().OnRefPrizeRankValue(room_msg);
    }

    public void OnChangePrizeRoomPeople(JsonObject room_msg)
    {
        Singleton<RoomMgr>.Instance().OnChangePrizeRoomPeople(room_msg);
    }

    public void OnNewGameStart(JsonObject room_msg)
    {
        ON_NewGameStart msg = new ON_NewGameStart(room_msg);
        // Only the room id and name are copied into a new PrizeRoom for the match-start
        // notification.
        PrizeRoom room = new PrizeRoom();
        room.RoomID = msg.RoomID;
        room.RoomName = msg.RoomName;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_MatchStart, room);
    }
    public void OnGameOpenTime(JsonObject room_msg)
    {
        ON_GameOpenTime msg = new ON_GameOpenTime(room_msg);
        // Only the room id and open time are copied into a new PrizeRoom for the notification.
        PrizeRoom room = new PrizeRoom();
        room.RoomID = msg.RoomID;
        room.OpenTime = msg.OpenTime;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_PrizeRoom_OpenTime, room);
    }
    public void OnRefreshMatch(JsonObject room_msg)
    {
        Singleton<RoomMgr>.Instance().OnRefreshMatch(room_msg);
    }

    /// <summary>
    /// 通知服务器我的子弹打中了鱼
    /// </summary>
    /// <param name="fishs"></param>
    /// <param name="bullet"></param>
    public void OnHitFishToSever(Dictionary<int, int> fishs, Bullet bullet, Dictionary<int, int> bombList = null, Dictionary<int, int> skillList = null, int targetFishId = -1)
    {
        // An empty hit set sends nothing.
        if (fishs.Count <= 0)
            return;

        hurtFish.Clear();
        hurtFish["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        hurtFish["tableID"] = Singleton<GameMgr>.Instance().TableId;
        hurtFish["chairID"] = bullet.ChairId;
        hurtFish["gunValue"] = bullet.Rate;
        hurtFish["gunID"] = bullet.Id;
        JsonArray fishList = new JsonArray();
        foreach (KeyValuePair<int, int> each in fishs)
        {
            JsonObject fish = new JsonObject();
            fish["fishID"] = each.Key;
            fish["fishType"] = each.Value;
            // Each local bomb or limited bomb entry gets the full bombList attached as its "fish"
            // array. Other fish types carry only their id and type.
            if (bombList != null && bombList.Count > 0)
            {
                if (each.Value == (int)FishType.local_Bomb || each.Value == (int)FishType.YQS_Fish_LimitedBomb)
                {
                    List<object> localBombFishList = new List<object>();
                    foreach (KeyValuePair<int, int> eachbombfish in bombList)
                    {
                        JsonObject bombfish = new JsonObject();
                        bombfish["fishID"] = eachbombfish.Key;
                        bombfish["fishType"] = eachbombfish.Value;
                        localBombFishList.Add(bombfish);
                    }
                    fish["fish"] = localBombFishList;
                }
            }
            fishList.Add(fish);
        }
        // count is set to the number of fish entries.
        hurtFish["count"] = fishList.Count;
        hurtFish["fishList"] = fishList;

        if (skillList != null && skillList.Count > 0)
        {
            JsonArray skillfishList = new JsonArray();
            // The target fish is moved to the front of the skill list and removed from the
            // caller's dictionary. Example: {5:3, 9:4} with target 9 sends [{9,4}, {5,3}] and
            // leaves {5:3} in the caller's dictionary.
            if (skillList.ContainsKey(targetFishId))
            {
                JsonObject fish = new JsonObject();
                fish["fishID"] = targetFishId;
                fish["fishType"] = skillList[targetFishId];
                skillfishList.Add(fish);
                skillList.Remove(targetFishId);
            }

            foreach (KeyValuePair<int, int> each in skillList)
            {
                JsonObject fish = new JsonObject();
                fish["fishID"] = each.Key;
                fish["fishType"] = each.Value;
                skillfishList.Add(fish);
            }

            hurtFish["skillFishList"] = skillfishList;
        }

        MonoSingleton<Net>.Instance().Request(RequestPro.hurtFish, hurtFish,  null, false, true, "", null, 60f);
    }

    public void OnHitFishToSeverBySkill(Dictionary<int, int> fishs, int chairId, Dictionary<int, int> bombList = null)
    {
        // A skill hit sends no gun value or gun id. Only local_Bomb entries get the bomb list
        // attached, and there is no empty check, so an empty set still sends a request.
        JsonObject hurtFishBySkill = new JsonObject();
        hurtFishBySkill["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        hurtFishBySkill["tableID"] = Singleton<GameMgr>.Instance().TableId;
        hurtFishBySkill["chairID"] = chairId;
        List<object> fishList = new List<object>();
        foreach (KeyValuePair<int, int> each in fishs)
        {
            JsonObject fish = new JsonObject();
            fish["fishID"] = each.Key;
            fish["fishType"] = each.Value;
            if (bombList != null && bombList.Count > 0)
            {
                if (each.Value == (int)FishType.local_Bomb)
                {
                    List<object> localBombFishList = new List<object>();
                    foreach (KeyValuePair<int, int> eachbombfish in bombList)
                    {
                        JsonObject bombfish = new JsonObject();
                        bombfish["fishID"] = eachbombfish.Key;
                        bombfish["fishType"] = eachbombfish.Value;
                        localBombFishList.Add(bombfish);
                    }
                    fish["fish"] = localBombFishList;
                }
            }
            fishList.Add(fish);
        }
        hurtFishBySkill["fishList"] = fishList;
        MonoSingleton<Net>.Instance().Request(RequestPro.hurtFishBySkill, hurtFishBySkill, null, false, true, "", null, 60f);
    }

    public void OnHitBossToSever(Dictionary<int,int> boss, Bullet bullet)
    {
        hurtBossFish.Clear();
        // Each boss entry is sent as its own hurtFish request, reusing the shared object with its
        // fields overwritten for each entry. An empty dictionary sends nothing.
        foreach (int id in boss.Keys)
        {
            hurtBossFish["roomID"] = Singleton<GameMgr>.Instance().RoomId;
            hurtBossFish["tableID"] = Singleton<GameMgr>.Instance().TableId;
            hurtBossFish["chairID"] = bullet.ChairId;
            hurtBossFish["fishID"] = id;
            hurtBossFish["gunValue"] = bullet.Rate;
            hurtBossFish["fishType"] = boss[id];
            hurtBossFish["gunID"] = bullet.Id;
            MonoSingleton<Net>.Instance().Request(RequestPro.hurtFish, hurtBossFish, null, false, true, "", null, 60f);
        }
    }

    public void OnInitBag(JsonObject bagInfo)
    {
        // The bag is emptied before equipment, props and nuclear gun data are loaded from their
        // sub-objects.
        Singleton<Bag>.Instance().DeleteAll();
        Debuger.Log("bagInfo:<color=orange>" + bagInfo.ToString() + "</color>");
        Singleton<Equipments>.Instance().Refresh(Utils.GetJson(bagInfo, "equipment"));//初始化炮台背包 每个权限不一样
        Singleton<Bag>.Instance().Refresh(Utils.GetJson(bagInfo, "props"));//初始化技能卡背包
        Singleton<NuclearWarMgr>.Instance().RefreshGunInfo(Utils.GetJson(bagInfo, "nuclearGun"));
    }
    public void OnInitPlayerInfo(JsonObject playerinfo)
    {
        int uid = 1;
        try
        {
            Singleton<GameMgr>.Instance().InitPlayer();
            FrameWork.Player self = Singleton<GameMgr>.Instance().Self;
            // uid is taken from Self before the server data is merged. If anything fails, the
            // error pop shows that earlier uid, or 1 if InitPlayer itself threw.
            uid = self.Uid;
            self.SetPlayerData(playerinfo);
            // Analytics and SDK reporting have their own try, so a failure there is only logged
            // and does not show the init-error pop.
            try
            {
                MonoSingleton<TalkingDataCommonApi>.Instance().TDAccountName = self.Uid.ToString();
                MonoSingleton<TalkingDataCommonApi>.Instance().PlayerSexEvents(self.Sex);
                MonoSingleton<TalkingDataCommonApi>.Instance().PlayerlevelEvents(self.Level);
                MonoSingleton<TalkingDataCommonApi>.Instance().PlayerRegeisterEvents(self.NickName);
                // CREATE is reported only when the uid saved in PlayerPrefs differs from the
                // current one, and the new uid is then saved. LOGIN is reported every time.
                if (PlayerPrefs.GetInt("UID", 0) != self.Uid)
                {
                    MonoSingleton<SDKManager>.Instance().Report(SDKReportType.CREATE);
                    PlayerPrefs.SetInt("UID", self.Uid);
                }
                MonoSingleton<SDKManager>.Instance().Report(SDKReportType.LOGIN);
            }
            catch
            {
                Debuger.Log("Can not TDA");
            }
        }

        catch
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_NETMGR_INTI_ERROR"), uid.ToString()));
        }
    }

    public void OnAdminRobot(JsonObject robotIds)
    {
        if(robotIds==null)
        {
            return;
        }
        ON_AdminRobot resul = new ON_AdminRobot(robotIds);
        // Chairs outside Position_Down to Position_Left are ignored. For any chair that is not the
        // local user's, every robot is deleted. Otherwise each listed robot id is mounted.
        if (resul.chairId < (int)ChairPositon.Position_Down || resul.chairId > (int)ChairPositon.Position_Left)
        {
            return;
        }
        if (!Singleton<GameMgr>.Instance().CheckUserPlayerChairId(resul.chairId))
        {
            Singleton<RobotMgr>.Instance().DeleteAll();
            return;
        }
        List<object> temp = resul.robotlist;
        foreach (object re in temp)
        {
            Singleton<GameMgr>.Instance().MountRobot(Utils.TryParseInt(re));
        }
    }

    JsonObject GetPos(JsonObject id_msg)
    {
        // The incoming message object is changed in place and returned as the reply.
        id_msg["tableID"] = Singleton<GameMgr>.Instance().TableId;
        id_msg["roomID"] = Singleton<GameMgr>.Instance().RoomId;

        if (FishPoolMngr.Instance().CurBoss != null)
        {
            GameObject curBoss = FishPoolMngr.Instance().CurBoss;
            float[] f = new float[4];
            f[0] = curBoss.transform.position.x;
            f[1] = curBoss.transform.position.y;
            f[2] = curBoss.transform.position.z;
            // The boss reports [x, y, z, point]. The point comes from iMove, or from hoMove when
            // reading iMove throws, such as when that component is absent.
            try
            {
                f[3] = curBoss.transform.GetComponent<iMove>().currentPoint;
            }
            catch
            {
                f[3] = curBoss.transform.GetComponent<hoMove>().currentPoint;
            }         
            id_msg["bossPosition"] = f;
        }
        else if (Singleton<BossRoomMgr>.Instance().isCreating)
        {
            float[] f = new float[4];
            // A boss still being created reports the first waypoint of the path chosen by room id
            // minus 2001, with point 0. Example: room 2003 asks for path 2.
            PathManager pathManager = FishPathMngr.Instance().GetBossFishPath(Singleton<GameMgr>.Instance().RoomId - 2001);
            f[0] = pathManager.waypoints[0].position.x;
            f[1] = pathManager.waypoints[0].transform.position.y;
            f[2] = pathManager.waypoints[0].transform.position.z;
            f[3] = 0;
            id_msg["bossPosition"] = f;
        }

        List<object> posi_list = new List<object>();
        // Each part reports [x, y, z, point, fishId], in the same order ICreateBoss reads. hoMove
        // is tried first here. partsPosition is added only when at least one part exists.
        foreach (GameObject gameObj in FishPoolMngr.Instance().BossPart_ID_Dictionary.Values)
        {
            float[] f = new float[5];
            f[0] = gameObj.transform.position.x;
            f[1] = gameObj.transform.position.y;
            f[2] = gameObj.transform.position.z;
            try
            {
                f[3] = gameObj.transform.GetComponent<hoMove>().currentPoint;
            }
            catch
            {
                f[3] = gameObj.transform.GetComponent<iMove>().currentPoint;
            }
            f[4] = gameObj.transform.GetComponent<NormalFish>().FishId;
            posi_list.Add(f);
        }
        if (posi_list.Count > 0)
        {
            id_msg["partsPosition"] = posi_list;
        }
        Debuger.Log(id_msg);
        return id_msg;
    }

    public void OnBossFire(JsonObject boss_skill_msg)
    {
        ON_Skill resul = new ON_Skill(boss_skill_msg);
        Skill skill = new Skill()
        {
            ChairId = resul.ChairId,
            SkillId = resul.SkillId,
        };
        // Only the chair and skill id are passed from the push to the boss fire effect.
        FishPoolMngr.Instance().OnBossFire(skill);
    }

    public void OnBossFled(JsonObject msg)
    {
        Singleton<BossRoomMgr>.Instance().IsBossAlive = false;
        FishPoolMngr.Instance().OnBossEscape();
    }

    public void OnCacthBoss(JsonObject boss_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        // A boss capture while not playing is ignored.
        if (!instance.IsPlaying)
            return;
        ON_CatchBoss resul = new ON_CatchBoss(boss_msg);
        Fish fish = new Fish();
        fish.FishId = Singleton<BossRoomMgr>.Instance().CurBossId;
        fish.FishType = FishType.Boss;
        fish.ChairId = resul.ChairId;
        if (boss_msg.ContainsKey("item"))
        {
            JsonObject item = resul.item;
            int delayShowAward = 0;
            int tmpCout = item.Count;
            // Award items fly from the boss's current position, with a delay index that rises by
            // one per item. If the boss object is already gone, no items fly.
            foreach (string key in item.Keys)
            {
                if (FishPoolMngr.Instance().CurBoss != null)
                {
                    EffectMngr.Instance().RoundFlyToPlayer(new Item(Utils.TryParseInt(key), Utils.TryParseInt(item[key])), fish.ChairId, FishPoolMngr.Instance().CurBoss.transform.position, delayShowAward++, tmpCout, false);
                }
            }
        }
        if (instance.HasPlayer(fish.ChairId))
        {
            instance.GetPlayer(fish.ChairId).Money = resul.money;
            instance.GetPlayer(fish.ChairId).Score = resul.score;
            instance.GetPlayer(fish.ChairId).Exp = resul.exp;
        }
        // The boss is marked dead before the death effect starts.
        Singleton<BossRoomMgr>.Instance().IsBossAlive = false;
        FishPoolMngr.Instance().OnBossHitDie(fish, resul.award);
    }

    public void OnCatchBossPart(JsonObject bossPart_msg)
    {
        GameMgr instance = Singleton<GameMgr>.Instance();
        if (!instance.IsPlaying)
            return;
        ON_CatchBossPart resul = new ON_CatchBossPart(bossPart_msg);
        Fish fish = new Fish();
        fish.FishId = resul.FishId;
        fish.FishType = FishType.BossPart;
        fish.ChairId = resul.ChairId;
        // The catcher's money, score and experience are updated only if that chair is still
        // seated.
        if (instance.HasPlayer(fish.ChairId))
        {
            instance.GetPlayer(fish.ChairId).Money = resul.money;
            instance.GetPlayer(fish.ChairId).Score = resul.score;
            instance.GetPlayer(fish.ChairId).Exp = resul.exp;
        }
        FishPoolMngr.Instance().OnCatchPart(fish, resul.award, resul.item);
    }


    public void OnShootDownBossPart(JsonObject bossPart_msg)
    {
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        ON_ShootDownBossPart resul = new ON_ShootDownBossPart(bossPart_msg);
        // The shot-down part is created at the origin, unsynced, at point 0. Its score pops only
        // when the push carries an award.
        FishPoolMngr.Instance().CreateBossPart(resul.partId, Vector3.zero, false, 0);
        if (bossPart_msg.ContainsKey("award"))
        {
            FishPoolMngr.Instance().CreateBossPartScore(resul.award, resul.chairId);
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Shoot_Down_Part, null);
    }

    public void OnGetMoneyByShootBoss(JsonObject msg)
    {
        ON_GetGoldByShootBOSS res = new ON_GetGoldByShootBOSS(msg);
        FishPoolMngr.Instance().OnGetOnGetMoneyByShootBoss(res.chairId, res.money, res.score, res.exp, res.award);
    }

    void OnCalculateBossRoomAward(JsonObject msg)
    {
        ON_GetBOSSAward res = new ON_GetBOSSAward(msg);
        JsonObject list = res.list;
        foreach (string key in list.Keys)
        {
            int itemId = int.Parse(key.ToString());
            Item temp = new Item(itemId, int.Parse(list[key].ToString()));

            // Only item 1001's count is stored as the boss room award. Other items are parsed and
            // dropped. If 1001 is missing, the previous award value is kept.
            if (itemId == 1001)
            {
                Singleton<BossRoomMgr>.Instance().BossRoomAward = temp.Num;
            }
        }
        Singleton<BossRoomMgr>.Instance().BossRoomRank = res.rank;
        Singleton<BossRoomMgr>.Instance().BossRoomScore = res.score;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_BossAwardMessage, msg);
    }

    public void RequestCommitBug(string bug)
    {
        JsonObject js = new JsonObject();
        JsonObject msg = new JsonObject();
        msg["content"] = bug;
        msg["version"] = Define.VERSION;
        msg["channel"] = MonoSingleton<SDKManager>.Instance().ChannelID;
        // The inner object is serialized into a string under "bug". The reply's result is appended
        // to the pop key. Example: result 0 shows "CommitBugTip0".
        js["bug"] = msg.ToString();
        Debuger.Log(js.ToString());
        MonoSingleton<Net>.Instance().Request(RequestPro.playersBack, js, (res) =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("CommitBugTip" + res["result"].ToString());
        }, true, true, "", null, 60f);
    }
    public void RequestExchangeCDkey(string cdkey, string deviceId)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["packageCode"] = cdkey;
        jsonObj["equipmentId"] = deviceId;
        MonoSingleton<Net>.Instance().Request(RequestPro.packageCode, jsonObj, (msg) =>
        {
            packageCode code = new packageCode(msg);
            // Results 0 to 3 each show their own key; any other result shows nothing.
            if (code.result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("cdkey_ok");
            }
            else if (code.result == 1)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("cdkey_noExist");
            }
            else if (code.result == 2)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("cdkey_outTime");
            }
            else if (code.result == 3)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("cdkey_isUsed");
            }
        }, true, true, "", null, 60f);
    }

    public void RequestGetPrizeRoomDetail(int roomId)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["roomID"] = roomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.getRoomDetail, jsonObj, (JsonObject js) =>
        {
            // RoomMgr receives the parsed detail together with the room id that was requested.
            Singleton<RoomMgr>.Instance().RequestGetPrizeRoomDetail(new getRoomDetail(js), roomId);
        }, true, true, "", null, 60f);
    }

    public void RequestBindingPhoneNum(string phoneNum, string passWord, string verCode)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["phoneNum"] = phoneNum;
        jsonObj["password"] = passWord;
        jsonObj["verCode"] = verCode;
    }

    public void RequestSendCode(string phoneNum, string passWord)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["phoneNum"] = phoneNum;
        jsonObj["password"] = passWord;
    }

    public void RequestExchangeADCode(string ADCode)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["adCode"] = ADCode;

    }

    public void RequestChangeInfo(string name, int sex = -1, int icon = -1)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["nickName"] = name;
        // sex is always sent, -1 by default, and faceID only when an icon is given. The result is
        // always broadcast, and 0 or 1 also reports a name change to the SDK.
        jsonObj["sex"] = sex;
        if (icon != -1)
            jsonObj["faceID"] = icon;
        MonoSingleton<Net>.Instance().Request(RequestPro.ModifyPlayerInfo, jsonObj, (res) =>
        {
            int rst = new ModifyPlayerInfo(res).result;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Info_Result, rst);
            if (rst == 0 || rst == 1)
            {
                MonoSingleton<SDKManager>.Instance().Report(SDKReportType.NAMECHANGE);
            }
        }, true, true, "", null, 60f);
    }

    public void RequestLimitFaceInfo(Action<JsonObject> action = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetLimitFaceInfo, null, action, true, true, "", null, 60f);
    }

    public void OnChangePrizeRoomRank(JsonObject rank_msg)
    {
        Singleton<RoomMgr>.Instance().OnChangePrizeRoomRank(rank_msg);
    }

    public void OnRefreshInviteFriendsView(JsonObject msg)
    {
        Debuger.Log("ON_RecommendChange:<color=darkblue>" + msg.ToString() + "</color>");
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Refresh_InviteFriendsView);
    }

	public void RequestBackToMain()
	{
		// leaveServer is sent with no payload and no reply handling.
		MonoSingleton<Net>.Instance().Request(RequestPro.leaveServer, null, null, true, true, "", null, 60f);
	}

	public void RequestCancelContinu(int roomid)
	{
		JsonObject jsObj = new JsonObject();
		jsObj["roomID"] = roomid;
		MonoSingleton<Net>.Instance().Request(RequestPro.leaveRoom, jsObj, null, false, true, "", null, 60f);
    }

    public void CheckPlayer(string playerName, System.Action<bool> action)
    {
        JsonObject jsObj = new JsonObject();
        jsObj["nickName"] = playerName;
        MonoSingleton<Net>.Instance().Request(RequestPro.checkPlayerNickName, jsObj, (o) =>
        {
            checkPlayerNickName res = new checkPlayerNickName(o);
            // The caller receives only whether the nickname change costs anything.
            action(res.needCost);
        }, true, true, "", null, 60f);
    }

    public void RequestFriendConfig(Action<JsonObject> action)
    {
       MonoSingleton<Net>.Instance().Request(RequestPro.GetIntimacyConfig, null, action, true, true, "", null, 60f);
    }

    public void RequestFriendInfo(Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetIntimacyInfo, null, action, true, true, "", null, 60f);
    }

    public void RequestFriendGoodsList(Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetIntimacyGoodsList, null, action, true, true, "", null, 60f);
    }

    public void BuyIntimacyGoodsFromShop(JsonObject data, System.Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.BuyIntimacyGoodsFromShop, data, action, true, true, "", null, 60f);
    }

    public void RequestFriendBuyRecard(Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetExchangeIntimacyGoodsRecord, null, action, true, true, "", null, 60f);
    }
    /// <summary>
    /// 请求聊天
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="action"></param>
    public void RequestChatMsg(ChatChanel channel,System.Action<JsonObject> action)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        jsonObject["channel"] = (int)channel;
        MonoSingleton<Net>.Instance().Request(RequestPro.RequestChatHistory, jsonObject, action, true, true, "", null, 60f);
    }

    public void RequestSendChatMsg(ChatChanel channel,string context,System.Action<JsonObject> action)
    {
        // The GM channel uses the same playersBack payload as RequestCommitBug, with the text as
        // content. Every other channel sends uid, the channel number and the text.
        if (channel == ChatChanel.GM)
        {
            JsonObject js = new JsonObject();
            JsonObject msg = new JsonObject();
            msg["content"] = context;
            msg["version"] = Define.VERSION;
            msg["channel"] = MonoSingleton<SDKManager>.Instance().ChannelID;
            js["bug"] = msg.ToString();
            Debuger.Log(js.ToString());
            MonoSingleton<Net>.Instance().Request(RequestPro.playersBack, js, action, true, true, "", null, 60f);
        }
        else
        {
            JsonObject jsonObject = new JsonObject();
            jsonObject["uid"] =Singleton<GameMgr>.Instance().Self.Uid;
            jsonObject["channel"] = (int)channel;
            jsonObject["context"] = context;
            MonoSingleton<Net>.Instance().Request(RequestPro.SendChatMessage, jsonObject, action, true, true, "", null, 60f);
        }
    }

    public void GetPrivateMessageSetting(Action<JsonObject> action)
    {

        MonoSingleton<Net>.Instance().Request(RequestPro.PrivateMessageSetting, null, (o)=>{ action(o); }, true, true, "", null, 60f);
    }

    public void SendPrivateMessage(int uid,string content, Action<JsonObject> action)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["receiver"] = uid;
        jsonObject["content"] = content;
        MonoSingleton<Net>.Instance().Request(RequestPro.SendPrivateMessage, jsonObject, action, true, true, "", null, 60f);
    }

    public void GetInteractiveCharge(Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetInteractiveInfo, null, (o) => { action(o); }, true, true, "", null, 60f);
    }

    public void SendInteraction(int receiverChairId, int templateId, Action<JsonObject> action)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["chairID"] = receiverChairId;
        jsonObject["animationID"] = templateId;
        MonoSingleton<Net>.Instance().Request(RequestPro.SendInteraction, jsonObject, (o) =>{ action(o); }, true, true, "", null, 60f);
    }

    void OnPlayInteractiveAnimation(JsonObject jo)
    {
        var gm = Singleton<GameMgr>.Instance();
        // Interactive animations play only in the fishing scene; the start and end points come
        // from each chair's UI position.
        if (gm.CurScene != EN_SCENE_TYPE.FISHING)
            return;
        InteractiveAnimationInfo _info = new InteractiveAnimationInfo(jo);
        int senderChairId = _info.senderChairID;
        int receiverChairId = _info.receiverChairID;
        int templateId = _info.templateID;
        Vector3 startPos = gm.UIPlayerList[senderChairId].PosInScene;
        Vector3 endPos = gm.UIPlayerList[receiverChairId].PosInScene;
        // The end point moves 0.3 along x, and the sign depends on which pair of chairs the local
        // user holds. Example: self at chair 0 and receiver at chair 2 gives -0.3; self at chair 2
        // and receiver at chair 1 gives +0.3.
        if (gm.Self.ChairId == 0 || gm.Self.ChairId == 1)
        {
            endPos += new Vector3(0.3f, 0, 0) * ((receiverChairId == 0 || receiverChairId == 3) ? 1 : -1);
        }
        else
        {
            endPos += new Vector3(0.3f, 0, 0) * ((receiverChairId == 1 || receiverChairId == 2) ? 1 : -1);
        }
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIINTERACTIVEANIMATION).GetComponent<UIInteractiveAnmation>().Init(templateId, startPos, endPos, senderChairId, receiverChairId);
    }

    public void SetOrGetExchangeInfo(int type,System.Action<JsonObject> action,string name = null, string phoneNum = null,string addr = null)
    {
        JsonObject jsonObject = new JsonObject();
        // Unset optional fields are sent as null values.
        jsonObject["type"] = type;
        jsonObject["phoneNumber"] = phoneNum;
        jsonObject["addr"] = addr;
        jsonObject["name"] = name;
        MonoSingleton<Net>.Instance().Request(RequestPro.getExchangeInfo, jsonObject, action, true, true, "", null, 60f);
    }

    public void SendAuthenInfo(string realName,string idNum,Action<JsonObject> action)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["realName"] = realName;
        jsonObject["ID"] = idNum;
        MonoSingleton<Net>.Instance().Request(RequestPro.preventAddiction, jsonObject, action, true, true, "", null, 60f);
    }

    public void QueryAutenInfo(Action<JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.queryPreventAddictionInfo, null, action, true, true, "", null, 60f);
    }

    public void OnGetAutoGmMessage(JsonObject jo = null)
    {
        // Follows the same flow as onGMMessage, but with getAutoGmMessage and the UIActionBase
        // queue, and without storing the message in GMMessageMgr.
        JsonObject jscz = new JsonObject();
        jscz["type"] = 1;
        MonoSingleton<Net>.Instance().Request(RequestPro.getAutoGmMessage, jscz, (js) =>
        {
            GetGMMessageInfo info = new GetGMMessageInfo(js);
            if (info.result == 0)
            {
                if (info.gmMessageInfo.isleft)
                {
                    UIActionBase.AddAction(() =>
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAUTOGMMESSAGE).GetComponent<UIAutoGmMessage>().initView(info.gmMessageInfo);
                    });
                }
            }
        }, true, true, "", null, 60f);
    }

    public void OnLuckPearlOyster(JsonObject jo)
    {
        // Pearl oyster draws, like the oyster state push below, are ignored when the player is not
        // in a room.
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        PearlLuckDrawMgr.Instance().OnLuckPearlOyster(jo);
    }

    public void OnGetAwards(JsonObject jo)
    {
         // The push is read as an item list and shown in the multi-item award view.
         MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETITEMANI).GetComponent<UIGetMuchItemView>().InitAward(Item.CreateItemListFromJson(jo));
    }

    public void OnLuckPearlOysterState(JsonObject jo)
    {
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            return;
        PearlLuckDrawMgr.Instance().OnLuckPearlOysterState(jo);
    }

    public void OnRestoreUid(GameObject panel,int type,Action<object> action)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["uid"] = MonoSingleton<Main>.Instance().Uid;
        jsonObject["type"] = type;
        MonoSingleton<Net>.Instance().Request(RequestPro.SetAccountFreeze, jsonObject, (js) =>
        {
            GetGMMessageInfo info = new GetGMMessageInfo(js);
            // Which branch runs depends on the type argument; the contents of the reply do not
            // change it. Type 0 closes the restore panel and shows a success pop. Any other type
            // opens the panel and logs out of GameMgr.
            if (type == 0)
            {
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIRESTOREUIDPANEL);
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("恢复成功");
            }
            else
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIRESTOREUIDPANEL);
                if (Singleton<GameMgr>.Instance() != null)
                {
                    Singleton<GameMgr>.Instance().Logout();
                }
            }
        }, true, true, "", null, 60f);
    }
    #endregion
}
