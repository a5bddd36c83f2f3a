/*
 * Holds guild settings and parses guild-related server JSON into plain objects. GuildConfig.Init
 * reads one configuration object into static properties, building cost Items and promote templates
 * through Item.CreateItemListFromJson. It must run before CheckOperateInterval or any reader of
 * those statics. The other classes expose static factories that read named fields with fallbacks,
 * mostly -1, and map integer codes onto enums through ParseEnum with an explicit fallback. List
 * factories apply the single-object factory to every entry, and GuildRequest turns a response's
 * result code into a localized message.
 */
using FrameWork;
using SimpleJson;
using System;

public class GuildConfig
{
    /// <summary>
    /// Keyed by the promote_active entry name. Init replaces it with a fresh dictionary on every
    /// call.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, PromoteTemplate> PromoteTemplateDic;

    public static int MessageQuantity { get; set; }

    /// <summary>
    /// 操作间隔时间
    /// </summary>
    public static int OperateInterval { get; set; }

    /// <summary>
    /// 缓存间隔时间
    /// </summary>
    public static int CacheInterval { get; set; }

    /// <summary>
    /// 推荐列表单页公会数
    /// </summary>
    public static int RecommendPerPageLimit { get; set; }

    public static GuildLimit ShowCondition { get; set; }

    public static GuildLimit CreateCondition { get; set; }


    public static Item CreateCost { get; set; }

    public static ItemTemplate CreateCostTemplate { get; set; }


    public static Item UpdateCost { get; set; }

    public static ItemTemplate UpdateCostTemplate { get; set; }

    public static int PuzzleUnlockLevel { get; set; }

    public const int LevelMax = 40;

    public const int VipLevelMax = 12;

    /// <summary>
    /// Time.time of the last accepted operation; 0 means none has been accepted since Init.
    /// </summary>
    private static float m_lastOperateTime = 0;
    /// <summary>
    /// Each cost list is indexed at [0], so create_cost, update_cost and every promote cost must
    /// yield at least one entry that passes CreateItemListFromJson's filter, or the list indexer
    /// throws.
    /// </summary>
    public static void Init(SimpleJson.JsonObject jo)
    {
        PromoteTemplateDic = new System.Collections.Generic.Dictionary<string, PromoteTemplate>();

        ShowCondition = GuildLimit.CreateFromJsonObject(jo.GetJson("show_condition"));

        CreateCondition = GuildLimit.CreateFromJsonObject(jo.GetJson("create_condition"));

        CreateCost = Item.CreateItemListFromJson(jo.GetJson("create_cost"))[0];
        // The cost item's id must also be present in the item template table for this direct
        // lookup.
        CreateCostTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[CreateCost.ItemTemplateId];

        UpdateCost = Item.CreateItemListFromJson(jo.GetJson("update_cost"))[0];
        UpdateCostTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[UpdateCost.ItemTemplateId];

        SimpleJson.JsonObject promoteTemplates = jo.GetJson("promote_active");
        foreach (var val in promoteTemplates.Keys)
        {
            SimpleJson.JsonObject promoteTemplate = promoteTemplates.GetJson(val);

            PromoteTemplate pt = new PromoteTemplate();
            pt.ID = val;
            // Value falls back to -1 when the entry has no active field.
            pt.Value = promoteTemplate.GetInt("active", -1);
            pt.CostItem = Item.CreateItemListFromJson(promoteTemplate.GetJson("cost"))[0];

            PromoteTemplateDic.Add(val, pt);
        }

        // Fallbacks used when a key is missing: 30 messages, 5 seconds between operations, 180
        // seconds of cache life (read by NetCacheData) and 5 guilds per recommendation page.
        MessageQuantity = jo.GetInt("message_quantity", 30);
        OperateInterval = jo.GetInt("operate_interval", 5);
        CacheInterval = jo.GetInt("cache_interval", 180);
        RecommendPerPageLimit = jo.GetInt("recommend_perpage_limit", 5);
        m_lastOperateTime = 0f;

        PuzzleUnlockLevel = jo.GetInt("puzzle_unlock_level", 2);
    }

    /// <summary>
    /// Rate-limits guild operations. A call passes when nothing has been accepted yet or strictly
    /// more than OperateInterval seconds have passed, and only a pass moves the timestamp. With
    /// interval 5 and the last pass at 10.0, a call at 14.0 shows the frequent-operation popup and
    /// keeps 10.0; a call at 15.5 passes and stores 15.5.
    /// </summary>
    public static bool CheckOperateInterval()
    {
        float thisTime = UnityEngine.Time.time;
        bool ret = m_lastOperateTime == 0 || (thisTime - m_lastOperateTime) > OperateInterval;
        if (!ret)
        {
            UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_OPERATE_FREQUENT");
        }
        else
        {
            m_lastOperateTime = thisTime;
        }

        return ret;
    }
}
public class GuildLimit
{
    public int Level { get; set; }
    public int VipLevel { get; set; }
    /// <summary>
    /// Missing level or vip_level fields come back as -1.
    /// </summary>
    public static GuildLimit CreateFromJsonObject(JsonObject js)
    {
        return new GuildLimit
        {
            Level = js.GetInt("level", -1),
            VipLevel = js.GetInt("vip_level", -1)
        };
    }
}

// Promote active cost info
public class PromoteTemplate
{
    public string ID { get; set; }

    public int Value { get; set; }

    public Item CostItem { get; set; }
}

public class GuildMissionInfo
{
    public int ID { get; set; }
    public int Status { get; set; }
    public int Progress { get; set; }

    /// <summary>
    /// The id is supplied by the caller, which in CreateListFromJsonObject is the parsed key.
    /// Status and progress fall back to -1.
    /// </summary>
    public static GuildMissionInfo CreateFromJsonObject(int Id, SimpleJson.JsonObject jo)
    {
        GuildMissionInfo mission = new GuildMissionInfo();
        mission.ID = Id;
        mission.Status = jo.GetInt("status", -1);
        mission.Progress = jo.GetInt("progress", -1);

        return mission;
    }

    public static System.Collections.Generic.List<GuildMissionInfo> CreateListFromJsonObject(SimpleJson.JsonObject js)
    {
        System.Collections.Generic.List<GuildMissionInfo> ret = new System.Collections.Generic.List<GuildMissionInfo>();

        // Each key is parsed into the mission id, and its value is fetched again as a JSON object
        // by that key, giving one entry per key in iteration order.
        js.ForEach((string k, object v) =>
        {
            ret.Add(GuildMissionInfo.CreateFromJsonObject(k.TryParseInt(), js.GetJson(k)));
        });

        return ret;
    }
}

public class GuildInfo
{
    /// <summary>
    /// 公会Id
    /// </summary>
    public int ID { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// 徽章Id
    /// </summary>
    public int BadgeID { get; set; }

    public string BadgeName { get; set; }

    /// <summary>
    /// 公会经验
    /// </summary>
    public ulong Experience { get; set; }

    public int Level { get; set; }

    public int MemberNumber { get; set; }

    public int MemberTopLimit { get; set; }

    public int MemberLevelLimit { get; set; }

    public int MemberVipLimit { get; set; }

    public string Declaration { get; set; }

    public GuildMember President { get; set; }

    /// <summary>
    /// 公会活跃值
    /// </summary>
    public ulong ActiveValue { get; set; }

    /// <summary>
    /// The shown getter always reports the puzzle as unlocked.
    /// </summary>
    public bool IsPuzzleLocked
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Badge and level drive template lookups for the badge sprite name and the member cap, so
    /// those template tables must be loaded before parsing. Both fall back to 1 when missing. Entry
    /// criteria and president details are read from nested objects.
    /// </summary>
    public static GuildInfo CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        GuildInfo guild = new GuildInfo();

        guild.ID = jo.GetInt("id", -1);
        guild.Name = jo.GetString("name");
        guild.BadgeID = jo.GetInt("badge", 1);
        guild.BadgeName = TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>.Dic[guild.BadgeID, 1].SpriteName;
        guild.Experience = jo.GetULong("exp");
        guild.Level = jo.GetInt("level", 1);
        guild.Declaration = jo.GetString("notice");

        //入会条件
        SimpleJson.JsonObject entryCriteria = jo.GetJson("entryCriteria");
        guild.MemberLevelLimit = entryCriteria.GetInt("level");
        guild.MemberVipLimit = entryCriteria.GetInt("vip_level");

        // 会长信息
        GuildMember pre = new GuildMember();
        pre.GameID = jo.GetInt("president");
        SimpleJson.JsonObject presidentInfo = jo.GetJson("presidentInfo");
        pre.HeadPortrait = presidentInfo.GetInt("faceID", -1).GetFaceId();
        pre.NickName = presidentInfo.GetString("nickName");
        pre.VipLevel = presidentInfo.GetInt("vip_level", -1);
        pre.HeadFrame = presidentInfo.GetInt("achievementID", -1).GetHeadFrame();

        guild.President = pre;

        guild.MemberNumber = jo.GetInt("member", -1);
        guild.MemberTopLimit = TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[guild.Level,1].MemberTopLimit;

        guild.ActiveValue = jo.GetULong("active");

        return guild;
    }

}

public class GuildMember
{
    public int GameID { get; set; }

    public string NickName { get; set; }

    public string HeadPortrait { get; set; }

    public int Level { get; set; }

    public int VipLevel { get; set; }

    public string HeadFrame { get; set; }

    public GuildPost Post { get; set; }

    /// <summary>
    /// 公会贡献
    /// </summary>
    public ulong Contribution { get; set; }

    /// <summary>
    /// 公会经验
    /// </summary>
    public ulong Experience { get; set; }

    public bool IsOnline { get; set; }

    public string LastLoginTime { get; set; }

    public int RedPacketPiece { get; set; }

    /// <summary>
    /// lastEntryTime arrives in milliseconds and is divided by 1000 before being subtracted from
    /// the current clock seconds, so FomatLoginTime receives elapsed seconds. For example, now at
    /// 1,000,000 s and lastEntryTime 999,400,000 ms give 600. Unknown position codes fall back to
    /// Member.
    /// </summary>
    public static GuildMember CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new GuildMember
        {
            GameID = jo.GetInt("uid", -1),
            NickName = jo.GetString("nickName"),
            Experience = jo.GetULong("exp"),
            HeadPortrait = jo.GetInt("faceID", -1).GetFaceId(),
            Level = jo.GetInt("level", -1),
            VipLevel = jo.GetInt("vip_level", -1),
            HeadFrame = jo.GetInt("achievementID", -1).GetHeadFrame(),
            Contribution = jo.GetULong("devote"),
            Post = jo.GetInt("position", -1).ParseEnum(GuildPost.Member),
            IsOnline = jo.GetBool("isOnLine"),
            LastLoginTime = Utils.FomatLoginTime((int)((int)Clock.GetCurrenSeconds - jo.GetLong("lastEntryTime") / 1000)),
            RedPacketPiece = jo.GetInt("score", -1)
        };
    }
}

public class GuildMessage
{
    /// <summary>
    /// 公会消息类别
    /// </summary>
    public enum Categorys
    {
        SystemMsg = 1,
        InviteRoom = 2,
        Exchange = 5,
        UnDefined = 6
    }

    /// <summary>
    /// 公会通知类型
    /// </summary>
    public enum Kinds
    {
        ServerNotice = 0,
        MemberJoin = 1,
        MemberQuit = 2,
        GuildUpgrade = 3,
        GuildBanWords = 4,
        MemberKickout = 5,
        UnDefined = 6
    }

    public Categorys Category { get; set; }

    public string Content { get; set; }

    /* 详细  */
    /// <summary>
    /// 通知提示、邀请通知
    /// </summary>
    public int Userid { get; set; }
    public string NickName { get; set; }
    public string HeadPortrait { get; set; }

    public string HeadFrame { get; set; }

    public GuildPost Post { get; set; }
    public string Token { get; set; }
    public DateTime SystemTime { get; set; }


    public Kinds Kind { get; set; }

    public int DealId { get; set; }

    /// <summary>
    /// 牌局邀请
    /// </summary>
    public int RoomType { get; set; }
    public int TableType { get; set; }

    // 兑换通知
    public SimpleJson.JsonObject Consume { get; set; }
    public SimpleJson.JsonObject Income { get; set; }

    /// <summary>
    /// A null input returns an instance with every field at its default. Otherwise the category
    /// comes from type, falling back to UnDefined. Every detail field is read from the param
    /// sub-object whatever the category, so fields that do not apply keep their fallbacks.
    /// </summary>
    public static GuildMessage CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        GuildMessage message = new GuildMessage();
        if (jo != null)
        {
            message.Category = jo.GetInt("type", -1).ParseEnum(Categorys.UnDefined);
            message.Content = jo.GetString("text");

            JsonObject param = jo.GetJson("param");

            message.RoomType = param.GetInt("roomType", -1);
            message.TableType = param.GetInt("tableType", -1);

            message.Userid = param.GetInt("uid", -1);
            message.NickName = param.GetString("nickName", string.Empty);
            message.HeadPortrait = param.GetInt("faceID", -1).GetFaceId();
            message.HeadFrame = param.GetInt("achievementID", -1).GetHeadFrame();
            message.Post = param.GetInt("position", -1).ParseEnum(GuildPost.Member);
            message.Token = param.GetString("token");
            message.SystemTime = param.GetLong("date").ParseDateTime();
            message.Kind = param.GetInt("kind", -1).ParseEnum(Kinds.UnDefined);
            message.DealId = param.GetInt("dealID", -1);
            message.Consume = param.GetJson("consume");
            message.Income = param.GetJson("income");
        }

        return message;
    }

    public static System.Collections.Generic.List<GuildMessage> CreateListFromJsonArray(SimpleJson.JsonArray ja)
    {
        System.Collections.Generic.List<GuildMessage> list = new System.Collections.Generic.List<GuildMessage>();

        // Each array element is serialized with ToString and parsed back into a JsonObject before
        // going through CreateFromJsonObject.
        ja.ForEach(item =>
        {
            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
            list.Add(GuildMessage.CreateFromJsonObject(jo));
        });

        return list;
    }
}

public class GuildExchangeRecord
{
    /// <summary>
    /// 兑换记录
    /// </summary>
    public int Id { get; set; }

    public int Uid { get; set; }

    public int Gid { get; set; }

    public int Status { get; set; }

    public string Date { get; set; }

    //消耗道具
    public Item Consume { get; set; }

    public Item Income { get; set; }

    //会员Id
    public int Customer { get; set; }

    /// <summary>
    /// consume and income are objects keyed by item template id with the count as value.
    /// CreateItemFromJson builds each Item from the last pair and yields null for an empty object.
    /// </summary>
    public static GuildExchangeRecord ExRecCreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new GuildExchangeRecord
        {
            Id = jo.GetInt("id", -1),
            Uid = jo.GetInt("uid", -1), 
            Gid = jo.GetInt("gid", -1), 
            Status = jo.GetInt("status", -1),
            Date = jo.GetString("date"),            

            Consume = Item.CreateItemFromJson(jo.GetJson("consume")),
            Income = Item.CreateItemFromJson(jo.GetJson("income")),
            Customer = jo.GetInt("customer", -1),
        };
    }
}

public class GuildEvent
{
    public enum Kinds
    {
        /// <summary>
        /// 入会申请
        /// </summary>
        NewApply = 1,
        /// <summary>
        /// 踢出公会
        /// </summary>
        KickedOut = 2,
        UnDefined = 3
    }

    public Kinds Kind { get; set; }

    public int Userid { get; set; }

    /// <summary>
    /// A null input leaves Kind and Userid at their defaults; an unrecognized event code maps to
    /// UnDefined.
    /// </summary>
    public static GuildEvent CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        GuildEvent evt = new GuildEvent();
        if (jo != null)
        {
            evt.Kind = jo.GetInt("event", -1).ParseEnum(Kinds.UnDefined);
            evt.Userid = jo.GetInt("uid", -1);
        }

        return evt;
    }
}

public class GuildRequest
{
    /// <summary>
    /// Result code 14 with a positive wait time builds the waiting message: the time is in
    /// milliseconds, so 90,500 becomes 90 seconds before FomatTime formats it. Every other case,
    /// including code 14 with no remaining time, goes to Utils.GetResponseMessage with the
    /// POPS_GUILD_MESSAGE_ prefix and the given success key.
    /// </summary>
    public static string GetMessage(SimpleJson.JsonObject json, string success = "POPS_GUILD_OPERATE_SUCCESS")
    {
        string message = string.Empty;

        int status = json.GetInt("result", -1);

        if (status == 14)//加入公会次数不够
        {
            int second = (int)(json.GetLong("time", 0) / 1000);
            if (second > 0)
            {
                message = string.Format(Localization.Get("POPS_GUILD_OPERATE_WAITING"), second.FomatTime());
            }
        }

        if (message == string.Empty)
        {
            message = Utils.GetResponseMessage(status, "POPS_GUILD_MESSAGE_", success);
        }

        return message;
    }
}
