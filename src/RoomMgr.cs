/*
 * Keeps the client-side lists of regular, boss and prize rooms, and the single major room, built
 * from server room-list messages. It also turns those lists into quick-start, sit-down and UI
 * decisions. Each OnShow method clears its list, parses the JSON entries through a DataProc
 * method, and can then notify the UI through GameMgr. Later push messages update fields in the
 * rooms already in the lists, so a list must be loaded before those updates have anything to
 * change. Prize room parsing also registers a RoomTemplate for each room, which later template
 * lookups by room id depend on. All lists are emptied on logout through a delegate registered in
 * the constructor.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 进入房间数据管理
/// </summary>
public class RoomMgr : Singleton<RoomMgr>
{
    static NotifyCallBack ank;

    #region Properties
    // regular room list
    List<Room> m_regularRoomList = new List<Room>();
    public List<Room> RegularRoomList
    {
        get { return m_regularRoomList; }
    }

    // boss room list
    List<BossRoom> m_bossRoomList = new List<BossRoom>();
    public List<BossRoom> BossRoomList
    {
        get { return m_bossRoomList; }
    }

    /// <summary>
    /// Replaced by OnShowMajorRoomList, which sets it to null first and assigns a new Room only
    /// when a Major_Room entry is found.
    /// </summary>
    Room m_majorRoom = new Room();

    //奖励赛房间list
    List<PrizeRoom> m_prizeRoomList = new List<PrizeRoom>();
    public List<PrizeRoom> PrizeRoomList
    {
        get { return m_prizeRoomList; }
    }

    RoomSortCompares m_compare = new RoomSortCompares();
    #endregion  
    #region PrizeRoomList
    /// <summary>
    /// Linear search by RoomID that returns the first match, or null when the list has no such id
    /// or is empty.
    /// </summary>
    public PrizeRoom PrizeRoomById(int id)
    {
        for (int i = 0; i < m_prizeRoomList.Count; i++)
        {
            if (m_prizeRoomList[i].RoomID == id)
                return m_prizeRoomList[i];
        }

        return null;
    }

    #endregion
    #region BossRoom Data
    /// <summary>
    /// Same linear search as PrizeRoomById, over the boss list; returns null when no room matches.
    /// </summary>
    public BossRoom BossRoomById(int id)
    {
        for (int i = 0; i < m_bossRoomList.Count; i++)
        {
            if (m_bossRoomList[i].RoomID == id)
                return m_bossRoomList[i];
        }

        return null;
    }
    #endregion

    public RoomMgr()
    {
        // Registering here means every logout empties the three room lists. m_majorRoom is not
        // part of this reset.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(ClearAllRoomList);
    }
    #region 清空房间数据
    void ClearAllRoomList()
    {
        m_bossRoomList.Clear();
        m_regularRoomList.Clear();
        m_prizeRoomList.Clear();
    }
    #endregion
    #region QuickStart
    /// <summary>
    /// Sends the sit-down request for the room first and then records the analytics event for that
    /// room id.
    /// </summary>
    public void QuickStart(int roomid)
    {
        MonoSingleton<NetMgr>.Instance().RequestSitdown(roomid);

        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerRegularRoomEvents(roomid);
    }

    /// <summary>
    /// Picks the room id for a quick start, or returns -1 when the player's Money is negative or no
    /// template passes its limit check.
    /// </summary>
    public int GetQuickStartRoom()
    {
        List<RoomTemplate> templatelist = new List<RoomTemplate>();

        foreach (Room room in RegularRoomList)
        {
            // Every regular room needs an entry in the RoomTemplate dictionary under its RoomID.
            // templatelist keeps the same order as RegularRoomList.
            RoomTemplate template = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[room.RoomID];
            templatelist.Add(template);
        }

        Player player = Singleton<GameMgr>.Instance().Self;

        if (player.Money < 0)
        {
            return -1;
        }


        int roomid = -1;
        // Walks the templates from last to first. roomid is set only inside the callback given to
        // Utils.CheckLimit, and the loop returns as soon as it turns positive. With three rooms,
        // index 2 is tried first, then 1, then 0, and the first one whose callback fires wins.
        for (int i = templatelist.Count - 1; i >= 0; i--)
        {
            RoomTemplate roomtemplate = templatelist[i];
            Utils.CheckLimit(roomtemplate.Limit, () => { roomid = roomtemplate.TemplateId; });
            if (roomid > 0)
            {
                return roomid;
            }
        }

        return roomid;
    }
    #endregion
    #region OnShow_RegularRoomList
    /// <summary>
    /// Rebuilds the regular list from only the entries whose gameKind equals Regular_Room. When
    /// showUI is false it only refreshes data, as the quick-start path does.
    /// </summary>
    public void OnShowRegularRoomList(JsonArray roomlist_msg, bool showUI)
    {
        m_regularRoomList.Clear();

        foreach (object obj in (List<object>)roomlist_msg)
        {
            JsonObject data = obj as JsonObject;
            if (Convert.ToInt32(data["gameKind"]) == (int)GameType.Regular_Room)
            {
                RegularRoomDataProc(data);
            }
        }

        if (showUI)
        {

            Singleton<GameMgr>.Instance().RoomKindId = GameType.Regular_Room;

            // An empty result sends the UI back to the main view instead of opening an empty room
            // list.
            if (m_regularRoomList.Count <= 0)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Back_To_Main, null);
            }
            else
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RegularRoomList, null);
            }

        }
    }
    #endregion
    #region OnShow_PrizeRoomList
    /// <summary>
    /// Rebuilds the prize list from entries whose gameKind is Prize_Room or Free_Room. Both kinds
    /// go through PrizeRoomDataProc.
    /// </summary>
    public void OnShowPrizeRoomList(JsonArray roomlist_msg, bool showUI)
    {
        m_prizeRoomList.Clear();
        GameType roomType = GameType.None;
        foreach (object obj in (List<object>)roomlist_msg)
        {
            JsonObject data = obj as JsonObject;

            roomType = (GameType)Utils.GetInt(data, "gameKind", -1);
            if (roomType == GameType.Prize_Room || roomType == GameType.Free_Room)
            {
                PrizeRoomDataProc(data);
            }
        }

        if (showUI)
        {
            Singleton<GameMgr>.Instance().RoomKindId = roomType;

            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room)
            {
                // If the room-select view is already showing, it is refreshed in place instead of
                // being opened a second time.
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.AWARDSELECTROOM))
                {
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fresh_Room, null);
                }
                else
                {
                    //主页面打开房间列表（使用recieve包中的数据）
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_PrizeRoom, null);
                }
            }
            else
            {
                //弹框提示未开启
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("MATCH_NOT_OPEN");
            }
        }
    }
    #endregion
    #region 数据分析
    /// <summary>
    /// Stores only the id. KindID is forced to Regular_Room whatever gameKind the entry carries,
    /// and a missing id becomes -1.
    /// </summary>
    public void RegularRoomDataProc(JsonObject obj)
    {
        Room room = new Room();

        room.RoomID = Utils.GetInt(obj, "id", -1);
        room.KindID = GameType.Regular_Room;

        m_regularRoomList.Add(room);
    }

    /// <summary>
    /// Reads id and specialPro with direct indexing and Convert. Missing keys are not defaulted
    /// here, unlike the Utils.Get calls in the other parsers. Any value greater than zero counts as
    /// true for isOpen and isDone.
    /// </summary>
    public void BossRoomDataProc(JsonObject obj)
    {
        Debuger.Log(obj);
        BossRoom room = new BossRoom();
        room.KindID = (GameType)Utils.GetInt(obj, "gameKind", -1);
        room.RoomID = Convert.ToInt32(obj["id"]);
        JsonObject speciaPro = obj["specialPro"] as JsonObject;
        room.IsOpen = Convert.ToInt32(speciaPro["isOpen"]) > 0;
        room.IsDone = Convert.ToInt32(speciaPro["isDone"]) > 0;

        m_bossRoomList.Add(room);
    }

    /// <summary>
    /// Copies one prize room entry into a PrizeRoom. It also builds a RoomTemplate JSON from the
    /// entry so the room can be looked up like any other template.
    /// </summary>
    public void PrizeRoomDataProc(JsonObject obj)
    {
        PrizeRoom room = new PrizeRoom();
        JsonObject template = new JsonObject();
        room.KindID = (GameType)Utils.GetInt(obj, "gameKind", -1);
        room.RoomID = Utils.GetInt(obj, "id", -1);
        room.TabId = Utils.GetInt(obj, "classification", 0);
        room.ChairCount = Utils.GetInt(obj, "chairCount", -1);

        JsonObject info = Utils.GetJson(obj, "specialInfo");
        room.PrizeRankValue = Utils.GetInt(info, "rankValue", 0);
        room.Type = (PrizeMatchType)Utils.GetInt(info, "type", -1);
        room.Status = Utils.GetInt(info, "status", -1);
        // In the zh language file the plain name is used. Otherwise foreignName is preferred, and
        // the plain name is the fallback when foreignName is missing or empty.
        if (Define.LAUGUAGEFILE == "Language_zh")
        {
            room.RoomName = Utils.GetString(info, "name", string.Empty);
        }
        else
        {
            if (string.IsNullOrEmpty(Utils.GetString(info, "foreignName", string.Empty)))
            {
                room.RoomName = Utils.GetString(info, "name", string.Empty);
            }
            else {

                room.RoomName = Utils.GetString(info, "foreignName", string.Empty);
            }
        }
        room.RemainTime = Utils.GetInt(info, "remainTime", -1);
        room.OpenTime = Utils.GetString(info, "openTime", string.Empty);
        room.IsRegistration = Utils.GetInt(info, "isRegistration", -1);
        room.MatchTime = Utils.GetInt(info, "matchTime", -1);
        room.RestrationNum = Utils.GetInt(info, "registrationNum", -1);
        room.MaxPlayers = Utils.GetInt(info, "maxPlayer", -1);
        room.maxRank = Utils.GetInt(info, "maxRank", 0);
        room.maxScore = Utils.GetInt(info, "maxScore", 0);

        // Token and IconId are assigned only when their keys are present. Without them the
        // PrizeRoom defaults stay in place.
        if (info.ContainsKey("token"))
        {
            room.Token = Utils.GetInt(info, "token", -1);
        }

        if (info.ContainsKey("iconID"))
        {
            room.IconId = Utils.GetString(info, "iconID", string.Empty);
        }

        // The template mixes fields from the outer entry (gun types, gameKind) with name and
        // roomLimit taken from specialInfo. RoomName is copied after the language choice above.
        template["name"] = room.RoomName;
        template["maxGunType"] = obj["maxGunType"];
        template["minGunType"] = obj["minGunType"];
        template["defaultGunType"] = obj["defaultGunType"];
        template["changeGunRange"] = obj["changeGunRange"];
        template["kindID"] = obj["gameKind"];
        template["limit"] = Utils.GetJson(info, "roomLimit");

        // Registers the built template under the room id, so later lookups such as
        // TemplateMgr.Dic[roomId] find prize rooms.
        TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.AddIntoDic(room.RoomID, template);

        if(room.detail != null){
            room.detail.challengeTimes = Utils.GetInt(info,"challengeTimes",-1);
        }else{

        PrizeRoomDetail roomdetail = new PrizeRoomDetail();
        roomdetail.challengeTimes = Utils.GetInt(info, "challengeTimes", -1);
        roomdetail.roomLimit = info["roomLimit"] as JsonObject;

        room.detail = roomdetail;
        }
        m_prizeRoomList.Add(room);
    }
    #endregion
    #region OnShow_BossRoomList
    /// <summary>
    /// Rebuilds the boss list from entries whose gameKind is Boss_room and, with ShowUI set, opens
    /// the list or goes back to main when it is empty.
    /// </summary>
    public void OnShowBossRoomList(JsonArray roomlist_msg, bool ShowUI)
    {
        m_bossRoomList.Clear();
        GameType roomType = GameType.None;
        foreach (object obj in (List<object>)roomlist_msg)
        {
            JsonObject data = obj as JsonObject;
            roomType = (GameType)Utils.GetInt(data, "gameKind", -1);
            if (roomType == GameType.Boss_room)
            {
                BossRoomDataProc(data);
            }
        }

        if (ShowUI)
        {
            Singleton<GameMgr>.Instance().RoomKindId = roomType;

            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Boss_room)
            {
                if (m_bossRoomList.Count <= 0)
                {
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Back_To_Main, null);
                }
                else
                {
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_BossRoomList, null);
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("MATCH_NOT_OPEN");
            }
        }
    }
    #endregion
    #region OnShow_MajorRoomList
    /// <summary>
    /// Finds the first Major_Room entry. When showUI is set, it either sits down in that room or
    /// shows a popup when the player's Money is below the room's limit.
    /// </summary>
    public void OnShowMajorRoomList(JsonArray roomlist_msg, bool showUI)
    {
        m_majorRoom = null;
        GameType roomType = GameType.None;
        foreach (object obj in (List<object>)roomlist_msg)
        {
            JsonObject data = obj as JsonObject;
            roomType = (GameType)Utils.GetInt(data, "gameKind", -1);
            // RoomKindId is overwritten for each entry visited, so it holds the kind of the last
            // entry read before the loop ends.
            Singleton<GameMgr>.Instance().RoomKindId = roomType;
            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Major_Room)
            {
                m_majorRoom = new Room();
                m_majorRoom.KindID = (GameType)Utils.GetInt(data, "gameKind", -1);
                m_majorRoom.RoomID = Convert.ToInt32(data["id"]);
            }

            // Entries before the first Major_Room entry are skipped. Once one is found, the return
            // below ends the loop, so later entries are never read. If no entry matches,
            // m_majorRoom stays null.
            if (m_majorRoom == null)
            {
                continue;
            }

            if (showUI)
            {
                RoomTemplate template = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_majorRoom.RoomID];
                ulong needgold = 0;
                // The limit under key "1004" is what gets compared with the player's Money. A
                // template without that key needs 0 and always goes on to the sit-down request.
                if (template.Limit.ContainsKey("1004"))
                {
                    needgold = Utils.GetULong(template.Limit, "1004");
                }
                if (needgold > Singleton<GameMgr>.Instance().Self.Money)
                {
                    PopObj popitem = new PopObj();
                    popitem.Type = PopType.Button1PopView;
                    popitem.TextKey = string.Format(Localization.Get("TEXT_CHECK_ENTER_MAJOR_GOLD"), needgold);
                    // The popup's button opens the recharge view on the gold tab.
                    popitem.CallBack = (o) => { Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold); };
                    Singleton<UIPopsMgr>.Instance().CreatePop(popitem);
                }
                else
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(m_majorRoom.RoomID);
                }
            }
            return;
        }
    }
    #endregion

    #region OnRequire_QuickStart
    /// <summary>
    /// Quick start with two paths. If regular rooms are already cached it picks a room at once.
    /// Otherwise it requests the room list first and runs the same steps in the response callback.
    /// Nothing happens while a game is being played.
    /// </summary>
    public void OnRequireQuickStart(GameType kindid)
    {
        if (Singleton<GameMgr>.Instance().IsPlaying)
        {
            return;
        }

        // data load finished directly call quickstart
        if (Singleton<RoomMgr>.Instance().RegularRoomList.Count > 0)
        {
            Singleton<GameMgr>.Instance().RoomKindId = kindid;
            int roomid = GetQuickStartRoom();
            // -1 means no room qualified or Money is negative. No tween or sit-down request is
            // sent in that case.
            if (roomid == -1)
            {
                return;
            }

            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
            Singleton<RoomMgr>.Instance().QuickStart(roomid);

            return;
        }

        // load the data first
        JsonObject param = new JsonObject();
        param["kindID"] = kindid;
        // The list is loaded with showUI false, so no room-list view opens. Only the chosen room
        // is entered.
        MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, param, js =>
        {
            Singleton<GameMgr>.Instance().RoomKindId = kindid;
            OnShowRegularRoomList(new getRoomList(js).roomList, false);
            int roomid = GetQuickStartRoom();
            if (roomid == -1)
            {
                return;
            }

            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
            Singleton<RoomMgr>.Instance().QuickStart(roomid);

        }, true);
    }
    #endregion
    #region OnChangePrizeRoom
    //上分
    public void OnChangePrizeRoomRank(JsonObject rank_msg)
    {
        // Updates the stored best rank and score of the matching prize rooms, with one bottom-bar
        // notify per match. The grand prix rank is set up only when the message is for the room
        // the player is currently in.
        ON_PrizeRoomRankPlayers msg = new ON_PrizeRoomRankPlayers(rank_msg);

        //限时赛专用
        foreach (PrizeRoom item in m_prizeRoomList)
        {
            if (item.RoomID == msg.roomId)
            {
                item.maxRank = msg.selfrank;
                item.maxScore = msg.selfscore;

                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_PrizeRoom_BottomBar, msg.roomId);
            }
        }

        if (msg.roomId != Singleton<GameMgr>.Instance().RoomId)
        {
            return;
        }

        Singleton<GrandPrixMgr>.Instance().InitRank(msg.championScore, msg.championName, msg.selfrank, msg.selfscore);
    }

    /// <summary>
    /// Expects the room to be in the prize list with detail already set by PrizeRoomDataProc.
    /// </summary>
    public void RequestGetPrizeRoomDetail(getRoomDetail msg, int roomId)
    {
        PrizeRoom prizeRoom = PrizeRoomById(roomId);

        prizeRoom.detail.token = msg.token;
        prizeRoom.detail.awardList = msg.awardList;

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_GetRoomDetail_Success, roomId);
    }

    //比赛自动刷新

    public void OnRefreshMatch(JsonObject room_msg)
    {
        // Outside a game the prize list is dropped and the room entry for the current RoomKindId
        // is requested again, which refills it from the server. During a game the message is
        // ignored.
        if (!Singleton<GameMgr>.Instance().IsPlaying)
        {
            m_prizeRoomList.Clear();
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(Singleton<GameMgr>.Instance().RoomKindId);
        }
    }

    //人数变化
    public void OnChangePrizeRoomPeople(JsonObject room_msg)
    {
        // Writes the new registration count into each matching room, then notifies the UI with the
        // parsed message whether or not a room matched.
        ON_ChangePrizeRoomPeople msg = new ON_ChangePrizeRoomPeople(room_msg);


        foreach (PrizeRoom item in m_prizeRoomList)
        {
            if (item.RoomID == msg.RoomID)
            {
                item.RestrationNum = msg.RestrationNum;
            }
        }

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_PrizeRoom_People, msg);
    }

    //积分变化
    public void OnRefPrizeRankValue(JsonObject room_msg)
    {
        // Each key is a room id as a string and its value is the new rank value. Ids not in the
        // prize list are skipped, and one refresh notify follows all updates.
        IEnumerator itr = room_msg.Keys.GetEnumerator();

        while (itr.MoveNext())
        {
            string k = (string)itr.Current;
            PrizeRoom itm = PrizeRoomById(Utils.TryParseInt(k));

            if (itm != null)
            {
                itm.PrizeRankValue = Utils.GetInt(room_msg, k);
            }
        }

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fresh_Room, null);
    }

    //状态变化
    public void OnChangePrizeRoomState(JsonObject room_msg)
    {
        // Applies a status change to the matching prize room. Which fields are reset depends on
        // the room's match type and on the new status value.
        ON_ChangePrizeRoomStatus msg = new ON_ChangePrizeRoomStatus(room_msg);

        foreach (PrizeRoom item in m_prizeRoomList)
        {
            if (item.RoomID == msg.RoomID)
            {
                // For this type, status 1 resets registration, count, best rank and score and
                // token, and restarts RemainTime from MatchTime. Status 3 sets RemainTime to 60.
                if(item.Type == PrizeMatchType.WHOLE_DAY_OPEN)
                {
                    if (msg.Status == 1)
                    {
                        item.IsRegistration = 0;
                        item.RemainTime = item.MatchTime;
                        item.RestrationNum = 0;

                        item.maxRank = 0;
                        item.maxScore = 0;
                        item.Token = 0;

                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Hide_RankAndScore, msg.RoomID);
                    }
                    else if (msg.Status == 3)
                    {
                        item.RemainTime = 60;
                    }
                }
                else if (item.Type == PrizeMatchType.DEPEND_TIME_OPEN)
                {
                    // For this type, status 1 resets registration, count and best rank and score.
                    // Statuses 2 and 3 set RemainTime to 180 and to MatchTime. Status 4 changes
                    // nothing here.
                    if (msg.Status == 1)
                    {
                        item.IsRegistration = 0;
                        item.RestrationNum = 0;

                        item.maxRank = 0;
                        item.maxScore = 0;
                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Hide_RankAndScore, msg.RoomID);
                    }
                    else if (msg.Status == 2)
                    {
                        item.RemainTime = 180;
                    }
                    else if (msg.Status == 3)
                    {
                        item.RemainTime = item.MatchTime;
                    }
                    else if (msg.Status == 4)
                    {
                        //比赛结束
                    }
                }
                else if (item.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
                {
                    if (msg.Status == 1)
                    {
                        item.IsRegistration = 0;

                        item.maxRank = 0;
                        item.maxScore = 0;
                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Hide_RankAndScore, msg.RoomID);
                        // item.Status still holds the previous status, because it is overwritten
                        // only at the end of the loop body. For example, a room moving from status
                        // 3 to status 1 also has its registration count cleared.
                        if(item.Status == 3)
                        {
                            item.RestrationNum = 0;
                        }
                    }
                    else if (msg.Status == 2)
                    {
                        item.RemainTime = item.MatchTime;
                    }
                }

                // Every matching room stores the new status, even when no branch above used it.
                item.Status = msg.Status;
            }
        }


        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_PrizeRoom_State, msg.RoomID);
    }
    #endregion

    #region OnChangeBossRoom

    /// <summary>
    /// The temporary BossRoom only carries the parsed id and flag. Each matching room in the list
    /// takes the new IsOpen value and has IsDone cleared. The UI is notified only when the room
    /// becomes open.
    /// </summary>
    public void OnChangeBossRoomState(JsonObject room_msg)
    {
        ON_ChangeBossRoomState msg = new ON_ChangeBossRoomState(room_msg);

        BossRoom bossRoom = new BossRoom();
        bossRoom.RoomID = msg.RoomID;
        bossRoom.IsOpen = msg.IsOpen;

        foreach (BossRoom item in Singleton<RoomMgr>.Instance().BossRoomList)
        {
            if (item.RoomID == bossRoom.RoomID)
            {
                item.IsOpen = bossRoom.IsOpen;
                if (item.IsDone)
                {
                    item.IsDone = false;
                }
            }
        }

        if (bossRoom.IsOpen)
        {
            Utils.Notify(UIGameMsgType.UINotify_Change_BossRoom_State, null);
        }
    }

    #endregion

    #region 检查房间前提条件
    /// <summary>
    /// Returns false when the game type has no template. Otherwise it checks the template's limits
    /// in order and stops at the first one that fails.
    /// </summary>
    public bool CheckRoomLimits(GameType gameType, bool needPop = false)
    {
        GametypeTempalte temp = TemplateMgr<GametypeTempalteMgr, GametypeTempalte>.Dic[(int)gameType];
        Player player = Singleton<GameMgr>.Instance().Self;
        bool isVaild = true;
        if (temp == null)
        {
            return false;
        }

        // Only keys "1001" (compared with Level) and "1002" (compared with VIP) are checked. Other
        // keys leave isVaild as it was. For example, a level-5 player against "1001" with value
        // "10" fails here.
        foreach (GameLimit one in temp.LimitList)
        {
            switch (one.Key)
            {
                case "1001": //等级限制
                    isVaild = player.Level >= Utils.TryParseInt(one.Value);
                    break;
                case "1002": //VIP限制
                    isVaild = player.VIP >= Utils.TryParseInt(one.Value);
                    break;
            }

            if (!isVaild)
            {
                if (needPop)
                {
                    // The popup text key depends on the failed limit and, for "1001", on the game
                    // type. The limit value is passed as the popup argument.
                    string strkey = string.Empty;
                    switch (one.Key)
                    {
                        case "1001":
                            if (gameType == GameType.Boss_room)
                            {
                                strkey = "UNLOCK_LEVEL_1";
                            }
                            else if (gameType == GameType.Free_Room)
                            {
                                strkey = "UNLOCK_LEVEL_2";
                            }
                            else if (gameType == GameType.Match_Room)
                            {
                                strkey = "UNLOCK_LEVEL_3";
                            }
                            else
                            {
                                strkey = "UNLOCK_LEVEL";
                            }
                            break;
                        case "1002":
                            strkey = "UNLOCK_VIP_LEVEL";
                            break;
                    }

                    PopObj popItem = new PopObj();
                    popItem.Type = PopType.NormalPopView;
                    popItem.TextKey = strkey;
                    popItem.args = new System.String[] { one.Value.ToString() };
                    Singleton<UIPopsMgr>.Instance().CreatePop(popItem);
                }
                break;
            }
        }

        return isVaild;
    }
    #endregion

    #region 选桌入口

    /// <summary>
    /// Does nothing, and never calls the callback, for room ids other than 1040 and 1050. The
    /// callback runs only when the server result is 0, otherwise a failure popup is shown.
    /// </summary>
    public void GetSelectRoomData(int roomId,Action<Dictionary<int,SelectRoomTableInfo>> at)
    {
        if (roomId != 1040 && roomId != 1050)
        {
            return;
        }

        JsonObject js = new JsonObject();
        js["roomID"] = roomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetTableListByRoomID,js,(jo)=> {
            
            GetSelectTableInfoMes re = new GetSelectTableInfoMes(jo);

            if (re.result == 0)
            {
                at(re.dicTabIdType);
            }else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("选桌失败");
            }

        },true);
    }

    #endregion

    #region 内部测试快速进入免费场房间拔枪次数倍率

    /// <summary>
    /// The last quick-entered room id is read from PlayerPrefs. If it is in
    /// Define.QuickEnterRoomList, re-entry into that room is attempted. Otherwise a normal quick
    /// start runs.
    /// </summary>
    public void OnQuickStartWithMem()
    {
        if (Define.QuickEnterRoomList.IndexOf(PlayerPrefs.GetInt("LastEnterRoomQuick")) != -1)
            CheckQuickRoom();//当前已经有房间存在 (检查模式)
        else
            NormalQuick();//大厅过来的房间
    }

    /// <summary>
    /// Negative Money sends result 1 to the regular-entry view and stops. Otherwise it quick-starts
    /// in the room chosen by GetQuickStartRoom.
    /// </summary>
    void NormalQuick()
    {
        Player self = Singleton<GameMgr>.Instance().Self;
        if (self.Money < 0)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Enter_Ragular_Result, 1);
            return;
        }
        int roomid = Singleton<RoomMgr>.Instance().GetQuickStartRoom();
        Singleton<RoomMgr>.Instance().QuickStart(roomid);
    }

    /// <summary>
    /// Tries to go back into the remembered room. Each case falls back to NormalQuick when its
    /// check does not pass.
    /// </summary>
    void CheckQuickRoom()
    {
        int m_lastQuickRoomId = PlayerPrefs.GetInt("LastEnterRoomQuick");
        switch (m_lastQuickRoomId)
        {
            case 1050:
                //检查是否有自己创建的好友房(或者在场内)
                Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist((Exit) => {
                    if (Exit)
                        Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(65535, string.Empty);
                    else
                        NormalQuick();
                });
                break;
            case (int)GameType.Match_Room:
                // Sits down again only when the status check reports the room open.
                Singleton<MatchRoomMgr>.Instance().JustCheckRoomStatu((OpenStatu) => {
                    if (OpenStatu)
                        MonoSingleton<NetMgr>.Instance().RequestSitdown((int)GameType.Match_Room);
                    else
                        NormalQuick();
                });
                break;
            case (int)GameType.Nuclear_War:
                // CheckRoomLimits is called without a popup, so a failed limit quietly falls back.
                if (!CheckRoomLimits(GameType.Nuclear_War))
                {
                    NormalQuick();
                    return;
                }
                Singleton<NuclearWarMgr>.Instance().RequestSitdown();
                break;
            default:
                // Any other remembered id is looked up as a room template. A null template falls
                // back to NormalQuick.
                RoomTemplate template = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_lastQuickRoomId];
                if (template == null)
                {
                    NormalQuick();
                    break;
                }
                // When the callback reports isOverLimit as false, NormalQuick runs. When it
                // reports true, the remembered room is requested directly.
                Utils.CheckLimitWithBool(template.Limit, (isOverLimit,popstring) => {
                    if (!isOverLimit)
                        NormalQuick();
                    else
                        MonoSingleton<NetMgr>.Instance().RequestSitdown(m_lastQuickRoomId);
                });
                break;
        }
    }

    #endregion

    #region 去别的房间

    /// <summary>
    /// During a game it quits the room, clears BackFromAnotherGame and loads MainMenu, passing the
    /// action to the scene load. Outside a game the action runs at once.
    /// </summary>
    public void GotoOtherRoom(Action action) {

        if (Singleton<GameMgr>.Instance().IsPlaying)
        {
            MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(null, true);
            UIMainScene.BackFromAnotherGame = GameType.None;
            MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("MainMenu", action, true);
        }
        else
        {
            action();
        }
    }
    #endregion
}

/// <summary>
/// Orders RoomTemplate objects by ascending "1004" limit. A template without that key counts as -1,
/// so it sorts before any template with a non-negative value.
/// </summary>
public class RoomSortCompares : System.Collections.IComparer
{
    public int Compare(object x, object y)
    {
        return Utils.GetInt(((RoomTemplate)x).Limit, "1004", -1) - Utils.GetInt(((RoomTemplate)y).Limit, "1004", -1);  //升序
    }
}

#region 核弹选桌数据结构

/// <summary>
/// Holds the table data built from the table-list response. Missing fields fall back to the
/// defaults in CreateFromJsonObject.
/// </summary>
public class SelectRoomTableInfo
{
    public int Index { get; set; }
    public bool IsRobotTable { get; set; }
    public int NuclearPaoType { get; set; }

    public int SelectTableId { get; set; }
    public string GameFrameId { get; set; }
    public string InviteCode { get; set; }
    public string TableName { get; set; }

    public int MinGunValue { get; set; }
    public int MaxGunValue { get; set; }
    public int VipLimit { get; set; }
    public int CarryLimit { get; set; }

    public SelectRoomTableUseInfo OwnInfo { get; set; }
    public Dictionary<int, SelectRoomTableUseInfo> TableUseListDic { get; set; }

    /// <summary>
    /// Index is passed in by the caller, and the dictionary builders below pass the 1-based
    /// position in the array.
    /// </summary>
    public static SelectRoomTableInfo CreateFromJsonObject(int index, JsonObject js)
    {
        SelectRoomTableInfo info = new SelectRoomTableInfo();

        info.Index = index;
        info.IsRobotTable = Utils.GetBool(js, "isRobotTable", false);
        info.NuclearPaoType = Utils.GetInt(js, "tableType", 0);
        info.SelectTableId = Utils.GetInt(js, "tableID", -1);
        info.GameFrameId = Utils.GetString(js, "gameFrameId", string.Empty);
        info.InviteCode = Utils.GetString(js, "code", string.Empty);
        info.TableName = Utils.GetString(js, "tableName", string.Empty);
        info.MinGunValue = Utils.GetInt(js, "minGunValue", -1);
        info.MaxGunValue = Utils.GetInt(js, "maxGunValue", -1);
        info.VipLimit = Utils.GetInt(js, "vipLimit", -1);
        info.CarryLimit = Utils.GetInt(js, "carryLimit", -1);
        // OwnInfo stays null when the table has no owner entry. TableUseListDic is always built
        // from usersInfo.
        if (js.ContainsKey("owner"))
        {
            info.OwnInfo = SelectRoomTableUseInfo.CreateFromJsonObject(Utils.GetJson(js, "owner"));
        }
        info.TableUseListDic = SelectRoomTableUseInfo.CreateDicFromJsonObject(Utils.GetArray(js, "usersInfo"));

        return info;
    }

    //按照ID排序
    public static Dictionary<int, SelectRoomTableInfo> CreateDicFromJoByTab(JsonArray ja)
    {
        Dictionary<int, SelectRoomTableInfo> dic = new Dictionary<int, SelectRoomTableInfo>();

        for (int i = 1; i <= ja.Count; i++)
        {
            // Each element is serialized back to text and parsed again to get a JsonObject.
            JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(ja[i - 1].ToString());
            if (dic.ContainsKey(Utils.GetInt(js, "tableID", -1)))
            {
                continue;
            }

            dic.Add(Utils.GetInt(js, "tableID", -1), CreateFromJsonObject(i, js));
        }

        return dic;
    }

    //按照index排序
    public static Dictionary<int, SelectRoomTableInfo> CreateDicFromJoByIndex(JsonArray ja)
    {
        Dictionary<int, SelectRoomTableInfo> dic = new Dictionary<int, SelectRoomTableInfo>();

        for (int i = 1; i <= ja.Count; i++)
        {
            JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(ja[i - 1].ToString());
            if (dic.ContainsKey(i))
            {
                continue;
            }

            dic.Add(i, CreateFromJsonObject(i, js));
        }

        return dic;
    }
}

/// <summary>
/// Holds one seated user at a table. Missing level, face and vip become -1, and a missing chairID
/// becomes 0.
/// </summary>
public class SelectRoomTableUseInfo
{
    public string Uid { get; set; }
    public int Level { get; set; }
    public int FaceId { get; set; }
    public string NickName { get; set; }
    public int Chair { get; set; }
    public int Vip { get; set; }

    public static SelectRoomTableUseInfo CreateFromJsonObject(JsonObject js)
    {
        SelectRoomTableUseInfo info = new SelectRoomTableUseInfo();
        info.Uid = Utils.GetString(js, "uid", string.Empty);
        info.Level = Utils.GetInt(js, "level", -1);
        info.FaceId = Utils.GetInt(js, "faceID", -1);
        info.Chair = Utils.GetInt(js, "chairID", 0);
        info.NickName = Utils.GetString(js, "nickName", string.Empty);
        info.Vip = Utils.GetInt(js, "vip_level", -1);

        return info;
    }

    /// <summary>
    /// Keys users by chairID. A second user on the same chair, including users without chairID who
    /// all map to 0, is skipped.
    /// </summary>
    public static Dictionary<int, SelectRoomTableUseInfo> CreateDicFromJsonObject(JsonArray ja)
    {
        Dictionary<int, SelectRoomTableUseInfo> dic = new Dictionary<int, SelectRoomTableUseInfo>();

        for (int i = 0; i < ja.Count; i++)
        {
            JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(ja[i].ToString());
            if (dic.ContainsKey(Utils.GetInt(js, "chairID", 0)))
            {
                continue;
            }

            dic.Add(Utils.GetInt(js, "chairID", 0), CreateFromJsonObject(js));
        }

        return dic;
    }
}
#endregion
