/*
 * Holds the local player's guild state and turns UI actions into network requests whose callbacks
 * update that state and send UI notifications. GetSelfInfo is the main refresh: it decides
 * membership, loads guild and member data, fetches messages once, then loads missions before
 * notifying and calling back. Most successful edits either patch SelfGuildInfo directly or run
 * GetSelfInfo again. Reset runs at construction, on logout and after quitting; it replaces every
 * collection and clears the three caches. The guild config is loaded on first use, before
 * condition checks and message trimming.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;

/// <summary>
/// 公会管理：界面的操作在这里变成 guild.guildHandler.* 请求，回包和推送（onGuildMessage / onGuildEvent / onGuildTask）更新公会数据
/// </summary>
public class GuildMgr : Singleton<GuildMgr>
{
    /// <summary>
    /// 自己所在公会
    /// </summary>
    public GuildInfo SelfGuildInfo { get; private set; }

    /// <summary>
    /// 自己在公会中的信息
    /// </summary>
    public GuildMember SelfMemberInfo { get; private set; }

    /// <summary>
    /// Written by GetSelfInfo from each reply and cleared by Reset.
    /// </summary>
    public bool IsGuildMember { get; set; }

    /// <summary>
    /// 有新的入会申请（会长、管理员可见）
    /// </summary>
    public bool HaveNewApply
    {
        get { return m_haveNewApply; }
        // Every assignment sends the update notification, even when the value does not change.
        // Reset writes the field directly, so it sends nothing.
        set
        {
            m_haveNewApply = value;
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildApplyNew);
        }
    }

    public bool HaveNewMessage
    {
        get { return m_haveNewMessage; }
        // Follows the same notify-on-every-set rule; AddMessageQueue sets it to true once for each
        // message added.
        set
        {
            m_haveNewMessage = value;
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildMessageNew);
        }
    }

    /// <summary>
    /// 公会消息（系统消息、牌局邀请、拼图兑换），最多 GuildConfig.MessageQuantity 条
    /// </summary>
    public Queue<GuildMessage> MessageQueue { get; private set; }

    /// <summary>
    /// 公会任务
    /// </summary>
    public List<GuildMissionInfo> GuildMissionlList { get; private set; }

    /// <summary>
    /// 任务宝箱领取状态，下标为宝箱模板Id，1 已领取
    /// </summary>
    public int[] GuildBoxesList { get; private set; }

    private bool m_haveNewApply;
    private bool m_haveNewMessage;
    /// <summary>
    /// Set only when a fetch returns result 0, so GetSelfInfo keeps trying FetchMessage until one
    /// succeeds. Reset clears it, so the next login fetches again.
    /// </summary>
    private bool m_messageFetched;

    /// <summary>
    /// Each cache is bound to one request route. The red packet and promotion getters pass their
    /// isCache argument straight through to these.
    /// </summary>
    private NetCacheData m_packetInfoCache = new NetCacheData(RequestPro.GuildPacketInfo);
    private NetCacheData m_packetRankCache = new NetCacheData(RequestPro.GuildPacketRankList);
    private NetCacheData m_promotionCache = new NetCacheData(RequestPro.GuildExtend);

    public GuildMgr()
    {
        Reset();
        // Running Reset on logout keeps one player's guild data from carrying over into the next
        // login.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(Reset);
    }

    private void Reset()
    {
        // Uses fresh empty objects rather than null, so readers such as CheckHasAward and the
        // field updates after a request never meet null after a logout or quit.
        SelfGuildInfo = new GuildInfo();
        SelfMemberInfo = new GuildMember();
        IsGuildMember = false;
        m_haveNewApply = false;
        m_haveNewMessage = false;
        m_messageFetched = false;
        MessageQueue = new Queue<GuildMessage>();
        GuildMissionlList = new List<GuildMissionInfo>();
        // An empty array makes CheckHasAward's box loop do nothing until GetMissionList fills it.
        GuildBoxesList = new int[0];
        m_packetInfoCache.ClearData();
        m_packetRankCache.ClearData();
        m_promotionCache.ClearData();
    }

    /// <summary>
    /// 公会配置在配置表 guildConfig 中，第一次用到时读取
    /// </summary>
    private void CheckConfig()
    {
        // ShowCondition serves as the loaded marker: while it is null, the guildConfig table is
        // read and passed to GuildConfig.Init.
        if (GuildConfig.ShowCondition == null)
        {
            GuildConfig.Init(Singleton<JsonMgr>.Instance().Get("guildConfig"));
        }
    }

    #region 条件

    /// <summary>
    /// 是否显示公会入口：服务器开关打开，且等级或VIP达到显示条件
    /// </summary>
    public bool CheckShowCondition()
    {
        CheckConfig();
        Player self = Singleton<GameMgr>.Instance().Self;
        // With the server switch off or no player yet, the entry stays hidden. This is checked
        // before self is read.
        if (!Singleton<ServerSwitch>.Instance().OpenGuildSystem || self == null)
        {
            return false;
        }
        // Either threshold is enough. For example, with ShowCondition Level 20 and VipLevel 3, a
        // level 5 player at VIP 3 sees the entry.
        return self.Level >= GuildConfig.ShowCondition.Level || self.VIP >= GuildConfig.ShowCondition.VipLevel;
    }

    /// <summary>
    /// 是否可以创建公会：等级或VIP达到创建条件，且创建费用足够
    /// </summary>
    public bool CheckCreateCondition()
    {
        CheckConfig();
        Player self = Singleton<GameMgr>.Instance().Self;
        // Creation is refused only when both level and VIP are below their thresholds. The popup
        // shows the two required values.
        if (self.Level < GuildConfig.CreateCondition.Level && self.VIP < GuildConfig.CreateCondition.VipLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_CREATE_04", GuildConfig.CreateCondition.Level.ToString(), GuildConfig.CreateCondition.VipLevel.ToString());
            return false;
        }
        // The cost is checked only after the level/VIP test passes, and Utils.CheckCostItem's
        // answer becomes the result.
        return Utils.CheckCostItem(GuildConfig.CreateCost.ItemTemplateId, GuildConfig.CreateCost.Num);
    }

    /// <summary>
    /// 是否有可以领取的任务奖励或任务宝箱
    /// </summary>
    public bool CheckHasAward()
    {
        foreach (GuildMissionInfo info in GuildMissionlList)
        {
            // Any mission that is finished but not yet claimed is enough for true.
            if (info.Status == (int)GuildMission_Status.FINISH_NONAWARD)
                return true;
        }
        for (int i = 0; i < GuildBoxesList.Length; i++)
        {
            // Box index i doubles as the TaskBoxTemplate key, so the server's box order must match
            // template ids 0, 1, 2 and so on. A missing template is skipped.
            TaskBoxTemplate box = TemplateMgr<TaskBoxTemplateMgr, TaskBoxTemplate>.Dic[i];
            // A box counts when it is not marked 1 (claimed) and the member's experience has
            // reached the template's Exp.
            if (GuildBoxesList[i] != 1 && box != null && SelfMemberInfo.Experience >= (ulong)box.Exp)
                return true;
        }
        return false;
    }

    #endregion

    #region 公会信息

    /// <summary>
    /// 获取自己的公会信息，action(是否是公会成员)
    /// </summary>
    public void GetSelfInfo(Action<bool> action = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetSelfGuild, new JsonObject(), js =>
        {
            // Membership needs result 0 and a guild key. On any other reply IsGuildMember becomes
            // false, but the previous SelfGuildInfo is left as it was.
            IsGuildMember = js.GetInt("result", -1) == 0 && js.ContainsKey("guild");
            if (!IsGuildMember)
            {
                if (action != null)
                    action(false);
                return;
            }
            SelfGuildInfo = GuildInfo.CreateFromJsonObject(js.GetJson("guild"));
            SelfMemberInfo = GuildMember.CreateFromJsonObject(js.GetJson("member"));
            // Only posts other than Member get the application flag. This path only ever raises it
            // and never clears it.
            if (SelfMemberInfo.Post != GuildPost.Member && js.GetBool("newApply"))
                HaveNewApply = true;
            if (!m_messageFetched)
                FetchMessage();
            // The self-info notification and the callback wait for the mission list, so listeners
            // see members and missions updated together. If that request never answers, action is
            // not called.
            GetMissionList(() =>
            {
                Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
                if (action != null)
                    action(true);
            });
        });
    }

    /// <summary>
    /// 创建公会
    /// </summary>
    public void CreateMine(GuildInfo info)
    {
        JsonObject jo = new JsonObject();
        jo["name"] = info.Name;
        jo["badge"] = info.BadgeID;
        jo["entryCriteria"] = CreateCriteria(info);
        MonoSingleton<Net>.Instance().Request(RequestPro.CreateGuild, jo, js =>
        {
            // The server message pops up on success and on failure alike.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            // After creating, the entry view is closed and the hall is opened with the membership
            // result of the refreshed self info.
            GetSelfInfo(res =>
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_GuildEntry, null);
                Utils.Notify(UIGameMsgType.UINotify_Switch_GuildHall, res);
            });
        });
    }

    /// <summary>
    /// 修改公会名称
    /// </summary>
    public void UpdateGuildName(string name)
    {
        JsonObject jo = new JsonObject();
        jo["name"] = name;
        MonoSingleton<Net>.Instance().Request(RequestPro.UpdateGuild, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            // The local name is patched from the argument after success, not read from the reply.
            SelfGuildInfo.Name = name;
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
            Utils.Notify(UIGameMsgType.UINotify_Switch_GuildModifyName, null);
        });
    }

    /// <summary>
    /// 修改公会徽章、宣言和入会条件
    /// </summary>
    public void UpdateGuildInfo(GuildInfo info)
    {
        JsonObject jo = new JsonObject();
        jo["badge"] = info.BadgeID;
        jo["notice"] = info.Declaration;
        jo["entryCriteria"] = CreateCriteria(info);
        MonoSingleton<Net>.Instance().Request(RequestPro.UpdateGuild, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            SelfGuildInfo.BadgeID = info.BadgeID;
            // The badge sprite name is looked up in the badge template table rather than copied
            // from info.
            SelfGuildInfo.BadgeName = TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>.Dic[info.BadgeID, 1].SpriteName;
            SelfGuildInfo.Declaration = info.Declaration;
            SelfGuildInfo.MemberLevelLimit = info.MemberLevelLimit;
            SelfGuildInfo.MemberVipLimit = info.MemberVipLimit;
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
        });
    }

    private JsonObject CreateCriteria(GuildInfo info)
    {
        JsonObject criteria = new JsonObject();
        criteria["level"] = info.MemberLevelLimit;
        criteria["vip_level"] = info.MemberVipLimit;
        return criteria;
    }

    /// <summary>
    /// 升级公会
    /// </summary>
    public void UpgradeGuild()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.UpgradeGuild, new JsonObject(), js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            // An upgrade refreshes all self info instead of patching fields locally.
            if (js.GetInt("result", -1) == 0)
                GetSelfInfo();
        });
    }

    /// <summary>
    /// 退出公会
    /// </summary>
    public void QuitGuild()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.QuitGuild, new JsonObject(), js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            // All local guild state, including caches and messages, is wiped before the member and
            // hall views are told to close and the self info to refresh.
            Reset();
            Utils.Notify(UIGameMsgType.UINotify_Switch_GuildMembers, null);
            Utils.Notify(UIGameMsgType.UINotify_Switch_GuildHall, null);
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
        });
    }

    #endregion

    #region 成员、申请、职位

    /// <summary>
    /// 公会成员列表
    /// </summary>
    public void GetMembers(Action<List<GuildMember>> action, bool isShowLoading = true)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMembersByGuild, new JsonObject(), js =>
        {
            // The list comes from the reply's members array. action is invoked directly, so it
            // must not be null.
            action(CreateMemberList(js, "members"));
        }, isShowLoading);
    }

    /// <summary>
    /// 入会申请列表
    /// </summary>
    public void GetAgreeList(Action<List<GuildMember>> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetJoinApplyByGuild, new JsonObject(), js =>
        {
            // Uses the same member parsing as GetMembers, but reads the applies array.
            action(CreateMemberList(js, "applies"));
        });
    }

    /// <summary>
    /// 同意或拒绝入会申请
    /// </summary>
    public void ApplyHandle(int uid, bool agree, Action<GuildApplyHandle> action)
    {
        JsonObject jo = new JsonObject();
        jo["uid"] = uid;
        jo["agree"] = agree;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildApplyHandle, jo, js =>
        {
            GuildApplyHandle res = new GuildApplyHandle(js);
            // The member count is raised locally only for an accepted approval. A rejection or a
            // failed call leaves it unchanged, and nothing is fetched again.
            if (res.result == 0 && agree)
                SelfGuildInfo.MemberNumber++;
            if (action != null)
                action(res);
        });
    }

    /// <summary>
    /// 推荐公会，按页获取
    /// </summary>
    public void GetRecommend(int page, Action<List<GuildInfo>> action)
    {
        JsonObject jo = new JsonObject();
        jo["page"] = page;
        // The page size comes from GuildConfig.RecommendPerPageLimit; the caller chooses the page
        // number.
        jo["count"] = GuildConfig.RecommendPerPageLimit;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildRecommend, jo, js => action(CreateGuildList(js)));
    }

    /// <summary>
    /// 按公会Id搜索
    /// </summary>
    public void SearchGuildByID(int id, Action<List<GuildInfo>> action)
    {
        JsonObject jo = new JsonObject();
        jo["id"] = id;
        MonoSingleton<Net>.Instance().Request(RequestPro.SearchGuild, jo, js => action(CreateGuildList(js)));
    }

    /// <summary>
    /// 申请加入公会
    /// </summary>
    public void ApplyToJoin(int[] guildIds)
    {
        JsonObject jo = new JsonObject();
        JsonArray ids = new JsonArray();
        // Each id is boxed into the JsonArray, so several guilds can be applied to in one request.
        ids.AddRange(Array.ConvertAll(guildIds, id => (object)id));
        jo["guilds"] = ids;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildJoinApply, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
        });
    }

    /// <summary>
    /// 会长转让给副会长
    /// </summary>
    public void PresidentTransfer(Action action)
    {
        PostChange(RequestPro.ResetPresident, new JsonObject(), action);
    }

    /// <summary>
    /// 任命副会长
    /// </summary>
    public void AdminPromote(int uid, Action action)
    {
        JsonObject jo = new JsonObject();
        jo["uid"] = uid;
        PostChange(RequestPro.ResetGuildAdmin, jo, action);
    }

    /// <summary>
    /// 撤销副会长
    /// </summary>
    public void AdminDemote(Action action)
    {
        PostChange(RequestPro.RemoveGuildAdmin, new JsonObject(), action);
    }

    /// <summary>
    /// 踢出公会
    /// </summary>
    public void MemberKickout(int uid, Action action)
    {
        JsonObject jo = new JsonObject();
        jo["uid"] = uid;
        PostChange(RequestPro.KickGuilder, jo, action);
    }

    /// <summary>
    /// Shared path for post changes. The popup always shows; on success the caller's action runs
    /// first, then a self-info refresh whose callback updates the member view with false.
    /// </summary>
    private void PostChange(string route, JsonObject jo, Action action)
    {
        MonoSingleton<Net>.Instance().Request(route, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            if (action != null)
                action();
            GetSelfInfo(res => Utils.Notify(UIGameMsgType.UINotify_Update_GuildMembers, false));
        });
    }

    private List<GuildMember> CreateMemberList(JsonObject js, string key)
    {
        List<GuildMember> list = new List<GuildMember>();
        // Each element goes through ToJson before GuildMember parses it.
        js.GetArray(key).ForEach(item => list.Add(GuildMember.CreateFromJsonObject(ToJson(item))));
        return list;
    }

    private JsonObject ToJson(object item)
    {
        // Turns an array element into a JsonObject by serializing it with ToString and parsing
        // that text again, which relies on ToString giving JSON text.
        return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
    }

    private List<GuildInfo> CreateGuildList(JsonObject js)
    {
        List<GuildInfo> list = new List<GuildInfo>();
        js.GetArray("guilds").ForEach(item => list.Add(GuildInfo.CreateFromJsonObject(ToJson(item))));
        return list;
    }

    #endregion

    #region 红包、推广

    /// <summary>
    /// 公会红包池信息
    /// </summary>
    public void GetRedPacketInfo(Action<GuildPacketInfo> action, bool isCache = true)
    {
        // Goes through the packet-info cache; the reply is parsed into GuildPacketInfo inside the
        // callback.
        m_packetInfoCache.Request(new JsonObject(), js => action(new GuildPacketInfo(js)), isCache);
    }

    /// <summary>
    /// 红包碎片排行
    /// </summary>
    public void GetRedPacketRanking(Action<List<GuildMember>> action, bool isCache = true)
    {
        // The ranking reply keeps its entries under list, parsed as guild members.
        m_packetRankCache.Request(new JsonObject(), js => action(CreateMemberList(js, "list")), isCache);
    }

    /// <summary>
    /// 把背包里的红包碎片注入公会红包池
    /// </summary>
    public void RedPacketPour(Action action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildPourPacket, new JsonObject(), js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            // action runs only on success, while the popup shows either way.
            if (js.GetInt("result", -1) == 0 && action != null)
                action();
        });
    }

    /// <summary>
    /// 公会推广（活跃值）排行
    /// </summary>
    public void GetPromotionList(Action<List<GuildInfo>> action, bool isCache = true)
    {
        m_promotionCache.Request(new JsonObject(), js => action(CreateGuildList(js)), isCache);
    }

    /// <summary>
    /// 消耗道具兑换公会活跃值
    /// </summary>
    public void ExchangePromotion(string id, Action action)
    {
        JsonObject jo = new JsonObject();
        jo["id"] = id;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildPromoteActive, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            if (js.GetInt("result", -1) != 0)
                return;
            // After success the active value is raised locally by this id's configured Value,
            // without fetching again.
            SelfGuildInfo.ActiveValue += (ulong)GuildConfig.PromoteTemplateDic[id].Value;
            if (action != null)
                action();
        });
    }

    #endregion

    #region 任务

    /// <summary>
    /// 获取公会任务和宝箱状态
    /// </summary>
    public void GetMissionList(Action action = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMissionList, new JsonObject(), js =>
        {
            // The whole mission list is replaced by the reply's task data.
            GuildMissionlList = GuildMissionInfo.CreateListFromJsonObject(js.GetJson("task"));
            JsonArray boxes = js.GetArray("box");
            // The box array is rebuilt at the reply's length, with each entry parsed as an int.
            // The value 1 means claimed, as CheckHasAward and GetMissionBoxAward read it.
            GuildBoxesList = new int[boxes.Count];
            for (int i = 0; i < boxes.Count; i++)
                GuildBoxesList[i] = boxes[i].TryParseInt();
            // Both notifications go out before the optional action, so GetSelfInfo's callback runs
            // after the views update.
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildMissionList);
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
            if (action != null)
                action();
        });
    }

    /// <summary>
    /// 任务进度变化（推送 onGuildTask）
    /// </summary>
    public void ChangeMissionList(List<GuildMissionInfo> list)
    {
        foreach (GuildMissionInfo info in list)
        {
            // A pushed mission replaces the entry with the same ID or is appended. Each one sends
            // its own item notification, and a single self-info update follows the batch.
            int index = GuildMissionlList.FindIndex(m => m.ID == info.ID);
            if (index >= 0)
                GuildMissionlList[index] = info;
            else
                GuildMissionlList.Add(info);
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildMissionItem, info);
        }
        Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    public void GetMissionAward(int missionId, Action<bool> action)
    {
        JsonObject jo = new JsonObject();
        jo["taskID"] = missionId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMissionAward, jo, js =>
        {
            bool ok = js.GetInt("result", -1) == 0;
            if (ok)
            {
                // Only the local status is set to END, without fetching again; an id not in the
                // list is ignored.
                GuildMissionInfo info = GuildMissionlList.Find(m => m.ID == missionId);
                if (info != null)
                    info.Status = (int)GuildMission_Status.END;
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            }
            // action receives the outcome in both cases; the popup shows only on failure.
            action(ok);
        });
    }

    /// <summary>
    /// 领取任务宝箱
    /// </summary>
    public void GetMissionBoxAward(int boxId, Action<bool> action)
    {
        JsonObject jo = new JsonObject();
        jo["boxID"] = boxId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMissionBoxAward, jo, js =>
        {
            bool ok = js.GetInt("result", -1) == 0;
            // The bounds check stops an id outside the current array from being written. The
            // self-info notification is sent after success and after failure.
            if (ok && boxId >= 0 && boxId < GuildBoxesList.Length)
                GuildBoxesList[boxId] = 1;
            if (!ok)
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildSelfInfo);
            action(ok);
        });
    }

    #endregion

    #region 消息

    private void FetchMessage()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildFetchMessage, new JsonObject(), js =>
        {
            // A failed fetch leaves m_messageFetched false, so the next GetSelfInfo tries again.
            if (js.GetInt("result", -1) != 0)
                return;
            m_messageFetched = true;
            // Each fetched message goes through AddMessageQueue, so each one sets HaveNewMessage
            // and sends its own notification.
            foreach (GuildMessage message in GuildMessage.CreateListFromJsonArray(js.GetArray("messages")))
                AddMessageQueue(message);
        });
    }

    /// <summary>
    /// 收到公会消息（推送 onGuildMessage）
    /// </summary>
    public void AddMessageQueue(GuildMessage message)
    {
        CheckConfig();
        MessageQueue.Enqueue(message);
        // The oldest messages drop from the front. For example, with MessageQuantity 50 and 50
        // already queued, the 51st Enqueue is followed by one Dequeue.
        while (MessageQueue.Count > GuildConfig.MessageQuantity)
            MessageQueue.Dequeue();
        HaveNewMessage = true;
        Utils.Notify(UIGameMsgType.UINotify_Update_GuildMessage, message);
    }

    /// <summary>
    /// 向公会发送牌局邀请：roomType 0 邀请赛房间，1 龙窝
    /// </summary>
    public void SendInviteMessage(string token, int roomType, int tableType)
    {
        JsonObject jo = new JsonObject();
        jo["token"] = token;
        jo["roomType"] = roomType;
        jo["tableType"] = tableType;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuildInviteMessage, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
        });
    }

    #endregion

    #region 拼图交换

    /// <summary>
    /// 发起拼图交换：用 consumeId 换 incomeId
    /// </summary>
    public void LaunchGuildDeal(int consumeId, int incomeId)
    {
        JsonObject jo = new JsonObject();
        jo["consume"] = consumeId;
        jo["income"] = incomeId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuideLaunchDeal, jo, js =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
        });
    }

    /// <summary>
    /// 交易是否还可以响应
    /// </summary>
    public void CheckDealStatus(int dealId, Action<bool> action)
    {
        JsonObject jo = new JsonObject();
        jo["dealID"] = dealId;
        MonoSingleton<Net>.Instance().Request(RequestPro.CheckDealStatus, jo, js =>
        {
            // The deal counts as still open only when both result and status are 0; anything else,
            // including missing keys, gives false.
            action(js.GetInt("result", -1) == 0 && js.GetInt("status", -1) == 0);
        });
    }

    /// <summary>
    /// 响应交易
    /// </summary>
    public void ReceiveGuildDeal(int dealId, Action<bool> action)
    {
        JsonObject jo = new JsonObject();
        jo["dealID"] = dealId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GuideReceiveDeal, jo, js =>
        {
            bool ok = js.GetInt("result", -1) == 0;
            if (!ok)
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(GuildRequest.GetMessage(js));
            action(ok);
        });
    }

    /// <summary>
    /// 拼图交换记录，action(记录, 玩家信息 uid->{nickName})
    /// </summary>
    public void GetGuildExchaangePzRec(Action<List<GuildExchangeRecord>, JsonObject> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GuideDealRecord, new JsonObject(), js =>
        {
            List<GuildExchangeRecord> list = new List<GuildExchangeRecord>();
            // Records are parsed through ToJson, while the players object is passed on unparsed
            // alongside them.
            js.GetArray("deals").ForEach(item => list.Add(GuildExchangeRecord.ExRecCreateFromJsonObject(ToJson(item))));
            action(list, js.GetJson("players"));
        });
    }

    #endregion
}

/// <summary>
/// 公会任务状态
/// </summary>
public enum GuildMission_Status
{
    /// <summary>
    /// The numbers start at 1 and match the integer Status field of a mission, which the manager
    /// compares against them.
    /// </summary>
    DOING = 1,              // 进行中
    FINISH_NONAWARD = 2,    // 完成未领奖
    END = 3,                // 已领奖
}

/// <summary>
/// 处理入会申请的回包
/// </summary>
public class GuildApplyHandle : NetMessage
{
    public int result = -1;
    public string message = string.Empty;

    public GuildApplyHandle(JsonObject jo) : base("GuildApplyHandle", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // message is taken through the same GuildRequest.GetMessage used for popups.
            message = GuildRequest.GetMessage(jo);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 公会红包池信息的回包
/// </summary>
public class GuildPacketInfo : NetMessage
{
    public int result = -1;
    public int currentTotal;        // 当前红包池（千）
    public int currentScore;        // 自己的红包碎片
    public int currentRank;         // 自己的排名，0 未上榜
    public ulong previousAward;     // 上期红包
    public string previousName = string.Empty;     // 上期获得者
    public int uid;                 // 上期获得者Id

    public GuildPacketInfo(JsonObject jo) : base("GuildPacketInfo", jo)
    {
        try
        {
            // If an exception stops parsing partway, result stays -1 unless already read, and the
            // remaining fields keep their defaults.
            result = Utils.GetInt(jo, "result", -1);
            currentTotal = Utils.GetInt(jo, "currentTotal", 0);
            currentScore = Utils.GetInt(jo, "currentScore", 0);
            currentRank = Utils.GetInt(jo, "currentRank", 0);
            JsonObject previous = Utils.GetJson(jo, "previous");
            previousAward = Utils.GetULong(previous, "award", 0);
            previousName = Utils.GetString(previous, "nickName", string.Empty);
            uid = Utils.GetInt(previous, "uid", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
