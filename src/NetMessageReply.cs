/*
 * Turns server reply bodies into typed objects, one class per route, each constructor passing its
 * route name and the body to the NetMessage base. Each read passes a fallback value to a Utils
 * getter, and many fields also have an initializer. All reads of a constructor run in order inside
 * one try block; if one throws, DoWhenAnalysisError is called, fields read before it keep their
 * parsed values and later ones keep their initial values. Two constructors also push parsed data
 * into other singletons, ExchangeShop and MonthCardMgr, as a side effect of being built.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using FrameWork;

#region 登录
/// <summary>
/// gate 返回 connector 的地址
/// </summary>
public class entry : NetMessage
{
    /// <summary>
    /// The initializer and the GetInt fallback are both -1, so result reads -1 whether the key is
    /// missing or parsing stopped early.
    /// </summary>
    public int result = -1;
    public string host = string.Empty;
    public int port = -1;
    /// <summary>
    /// host falls back to an empty string and port to -1 when the gate reply lacks them.
    /// </summary>
    public entry(JsonObject jo)
        : base("entry", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            host = Utils.GetString(jo, "host", string.Empty);
            port = Utils.GetInt(jo, "port", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 登录 connector：玩家信息和背包
/// </summary>
public class requsetEntry : NetMessage
{
    /// <summary>
    /// The integer is cast to LoginResult without a range check, so a code the enum does not name
    /// is kept as a raw value.
    /// </summary>
    public LoginResult result = LoginResult.Failure;
    public JsonObject playerInfo;
    public JsonObject bagInfo;
    public long maintainTime;           // 维护倒计时
    public requsetEntry(JsonObject jo)
        : base("requsetEntry", jo)
    {
        try
        {
            result = (LoginResult)Utils.GetInt(jo, "result", (int)LoginResult.Failure);
            playerInfo = Utils.GetJson(jo, "playerInfo");
            bagInfo = Utils.GetJson(jo, "bagInfo");
            // Read as a long with 0 as the fallback when no countdown is sent.
            maintainTime = Utils.GetLong(jo, "maintainTime", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 断线重连
/// </summary>
public class reconnectEntry : NetMessage
{
    public LoginResult result = LoginResult.Failure;
    public reconnectEntry(JsonObject jo)
        : base("reconnectEntry", jo)
    {
        try
        {
            // Only result is read, with the same cast and fallback as in requsetEntry.
            result = (LoginResult)Utils.GetInt(jo, "result", (int)LoginResult.Failure);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 房间
/// <summary>
/// 房间列表
/// </summary>
public class getRoomList : NetMessage
{
    public JsonArray roomList;
    public getRoomList(JsonObject jo)
        : base("getRoomList", jo)
    {
        try
        {
            // The roomList array is kept as raw JSON for the caller to walk.
            roomList = Utils.GetArray(jo, "roomList");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 申请进入房间；断线时带回原来的房间、桌子和座位
/// </summary>
public class entryRoom : NetMessage
{
    public EnterRoomResult result = EnterRoomResult.UN_KOWN;
    public int kindId = -1;
    public int roomId = -1;
    public int tableId = -1;
    public int chairId = -1;
    public int zoneId = -1;
    public string gameFrameId = string.Empty;
    public int rank = -1;               // 比赛场名次
    public int score;                   // 比赛场最高分
    public int remainCount;             // 剩余挑战次数
    public entryRoom(JsonObject jo)
        : base("entryRoom", jo)
    {
        try
        {
            // Server keys use the ID spelling (kindID, roomID, tableID, chairID, zoneID) while the
            // fields use Id; every id falls back to -1, while score and remainCount fall back to
            // 0.
            result = (EnterRoomResult)Utils.GetInt(jo, "result", (int)EnterRoomResult.UN_KOWN);
            kindId = Utils.GetInt(jo, "kindID", -1);
            roomId = Utils.GetInt(jo, "roomID", -1);
            tableId = Utils.GetInt(jo, "tableID", -1);
            chairId = Utils.GetInt(jo, "chairID", -1);
            zoneId = Utils.GetInt(jo, "zoneID", -1);
            gameFrameId = Utils.GetString(jo, "gameFrameId", string.Empty);
            rank = Utils.GetInt(jo, "rank", -1);
            score = Utils.GetInt(jo, "score", 0);
            remainCount = Utils.GetInt(jo, "remainCount", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 坐下
/// </summary>
public class requestSitDown : NetMessage
{
    public EnterRoomResult result = EnterRoomResult.UN_KOWN;
    public requestSitDown(JsonObject jo)
        : base("requestSitDown", jo)
    {
        try
        {
            // Same EnterRoomResult cast and UN_KOWN fallback as entryRoom.
            result = (EnterRoomResult)Utils.GetInt(jo, "result", (int)EnterRoomResult.UN_KOWN);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 比赛房间详情
/// </summary>
public class getRoomDetail : NetMessage
{
    public int token;
    public JsonObject awardList;
    public getRoomDetail(JsonObject jo)
        : base("getRoomDetail", jo)
    {
        try
        {
            // token falls back to 0; awardList is kept as raw JSON.
            token = Utils.GetInt(jo, "token", 0);
            awardList = Utils.GetJson(jo, "awardList");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 比赛报名
/// </summary>
public class registration : NetMessage
{
    public int result = -100;
    public registration(JsonObject jo)
        : base("registration", jo)
    {
        try
        {
            // Falls back to -100 rather than -1 when result is absent.
            result = Utils.GetInt(jo, "result", -100);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 取消比赛报名
/// </summary>
public class cancelRegistration : NetMessage
{
    public bool result;
    public cancelRegistration(JsonObject jo)
        : base("cancelRegistration", jo)
    {
        try
        {
            // True only when result is exactly 0; an absent key yields -1 and so false.
            result = Utils.GetInt(jo, "result", -1) == 0;
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 比赛日排行
/// </summary>
public class GetMatchRoomRankDaily : NetMessage
{
    public List<MatchRankPlayerInfo> matchRoomRankDayFrontList;
    public List<MatchRankPlayerInfo> matchRoomRankDayBehindList;
    public MatchRoomSelfInfo matchRankSelfInfo = new MatchRoomSelfInfo();
    public string matchRoomRankDayDate = string.Empty;
    public GetMatchRoomRankDaily(JsonObject jo)
        : base("GetMatchRoomRankDaily", jo)
    {
        try
        {
            // The server keys frontList and behindList fill the day front and behind lists, both
            // built by MatchRankPlayerInfo.CreateListFromJsonObject.
            matchRoomRankDayFrontList = MatchRankPlayerInfo.CreateListFromJsonObject(Utils.GetArray(jo, "frontList"));
            matchRoomRankDayBehindList = MatchRankPlayerInfo.CreateListFromJsonObject(Utils.GetArray(jo, "behindList"));
            // The nested self object fills only the day rank and day score of matchRankSelfInfo;
            // the week fields keep whatever the new MatchRoomSelfInfo holds.
            JsonObject self = Utils.GetJson(jo, "self");
            matchRankSelfInfo.DayRank = Utils.GetInt(self, "rank", -1);
            matchRankSelfInfo.DayScore = Utils.GetULong(self, "score", 0);
            // The date arrives as a string and is stored unparsed.
            matchRoomRankDayDate = Utils.GetString(jo, "date", string.Empty);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 比赛周排行
/// </summary>
public class GetMatchRoomRankWeekly : NetMessage
{
    public List<MatchRankPlayerInfo> matchRoomRankWeekList;
    public MatchRoomSelfInfo matchRankSelfInfo = new MatchRoomSelfInfo();
    public GetMatchRoomRankWeekly(JsonObject jo)
        : base("GetMatchRoomRankWeekly", jo)
    {
        try
        {
            // The week list comes from the plain list key, and self fills only the week rank and
            // week score.
            matchRoomRankWeekList = MatchRankPlayerInfo.CreateListFromJsonObject(Utils.GetArray(jo, "list"));
            JsonObject self = Utils.GetJson(jo, "self");
            matchRankSelfInfo.WeekRank = Utils.GetInt(self, "rank", -1);
            matchRankSelfInfo.WeekScore = Utils.GetULong(self, "score", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 比赛排行奖励列表
/// </summary>
public class GetMatchRoomAwardList : NetMessage
{
    public int result = -1;
    public List<MatchRoomAward> matchRoomAwardList;
    public GetMatchRoomAwardList(JsonObject jo)
        : base("GetMatchRoomAwardList", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // The award list is parsed whatever value result has.
            matchRoomAwardList = MatchRoomAward.CreateListFromJsonObject(Utils.GetArray(jo, "list"));
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 领取比赛排行奖励
/// </summary>
public class GetMatchRoomAward : NetMessage
{
    public Item award;
    public GetMatchRoomAward(JsonObject jo)
        : base("GetMatchRoomAward", jo)
    {
        try
        {
            // award is a single item built from the award object by Item.CreateItemFromJson.
            award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"));
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 邀请房
/// <summary>
/// 创建邀请房
/// </summary>
public class CreateInviteTable : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public string inviteCode = string.Empty;
    public int leftSecond;
    public JsonObject props;            // 扣除房卡后的背包
    public CreateInviteTable(JsonObject jo)
        : base("CreateInviteTable", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // Only a 0 result reads the success fields; any other value reads message instead, so
            // exactly one group is filled.
            if (result == 0)
            {
                inviteCode = Utils.GetString(jo, "inviteCode", string.Empty);
                leftSecond = Utils.GetInt(jo, "leftSecond", 0);
                // props stays null when the body has no props key, rather than holding an empty
                // object.
                props = jo.ContainsKey("props") ? Utils.GetJson(jo, "props") : null;
            }
            else
            {
                // When a failure carries no message, the text key TEXT_UNKNOW_ERROR is stored in
                // its place.
                message = Utils.GetString(jo, "message", "TEXT_UNKNOW_ERROR");
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 查询玩家创建的邀请房
/// </summary>
public class FindInviteTableByUid : NetMessage
{
    public int result = -1;
    public string inviteCode = string.Empty;
    public int leftSecond;
    public FindInviteTableByUid(JsonObject jo)
        : base("FindInviteTableByUid", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // Unlike CreateInviteTable, all three fields are read whatever result is, each falling
            // back when the server omits it.
            inviteCode = Utils.GetString(jo, "inviteCode", string.Empty);
            leftSecond = Utils.GetInt(jo, "leftSecond", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 验证邀请码
/// </summary>
public class VerifyInviteCode : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public int tableID = -1;
    public string gameFrameId = string.Empty;
    public VerifyInviteCode(JsonObject jo)
        : base("VerifyInviteCode", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // Same split as CreateInviteTable: tableID and gameFrameId are read only on 0, message
            // otherwise.
            if (result == 0)
            {
                tableID = Utils.GetInt(jo, "tableID", -1);
                gameFrameId = Utils.GetString(jo, "gameFrameId", string.Empty);
            }
            else
            {
                message = Utils.GetString(jo, "message", "TEXT_UNKNOW_ERROR");
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 邀请房排行
/// </summary>
public class RequestInviteRankData : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public JsonArray rankData;
    public RequestInviteRankData(JsonObject jo)
        : base("RequestInviteRankData", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            if (result == 0)
            {
                // rankData stays null on failure, since only the success branch assigns it.
                rankData = Utils.GetArray(jo, "rankData");
            }
            else
            {
                message = Utils.GetString(jo, "message", "TEXT_UNKNOW_ERROR");
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 好友招募
/// <summary>
/// 好友招募首页
/// </summary>
public class recommendHomePage : NetMessage
{
    public string inviteCode = string.Empty;
    public int inviteNum;
    public int isGainRecommedAward;
    public JsonObject boxStatus;
    public recommendHomePage(JsonObject jo)
        : base("recommendHomePage", jo)
    {
        try
        {
            inviteCode = Utils.GetString(jo, "inviteCode", string.Empty);
            inviteNum = Utils.GetInt(jo, "inviteNum", 0);
            // Read as an int with 0 as the fallback, not as a bool.
            isGainRecommedAward = Utils.GetInt(jo, "isGainRecommedAward", 0);
            // boxStatus is kept as raw JSON.
            boxStatus = Utils.GetJson(jo, "boxStatus");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 领取招募宝箱
/// </summary>
public class recommendToFriends : NetMessage
{
    public bool result;
    public string tip = string.Empty;
    public recommendToFriends(JsonObject jo)
        : base("recommendToFriends", jo)
    {
        try
        {
            // tip falls back to a fixed failure text whenever the server sends none, whatever
            // result is.
            result = Utils.GetInt(jo, "result", -1) == 0;
            tip = Utils.GetString(jo, "tip", "领取失败");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 填写邀请码
/// </summary>
public class beRecommend : NetMessage
{
    public bool result;
    public beRecommend(JsonObject jo)
        : base("beRecommend", jo)
    {
        try
        {
            // True only when result is 0.
            result = Utils.GetInt(jo, "result", -1) == 0;
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 成就
/// <summary>
/// 更换成就称号
/// </summary>
public class changeAchievement : NetMessage
{
    public bool result;
    public changeAchievement(JsonObject jo)
        : base("changeAchievement", jo)
    {
        try
        {
            // True only when result is 0; a missing key gives -1 and so false.
            result = Utils.GetInt(jo, "result", -1) == 0;
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 新成就已看过
/// </summary>
public class achievementPlayed : NetMessage
{
    public bool result;
    public achievementPlayed(JsonObject jo)
        : base("achievementPlayed", jo)
    {
        try
        {
            // Same 0-means-true rule as changeAchievement.
            result = Utils.GetInt(jo, "result", -1) == 0;
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 玩家与道具
/// <summary>
/// 使用多个道具
/// </summary>
public class useMultiProps : NetMessage
{
    public EN_USEMULTIPROPS_RESULT result = EN_USEMULTIPROPS_RESULT.PRAMETERERROR;
    public useMultiProps(JsonObject jo)
        : base("useMultiProps", jo)
    {
        try
        {
            // Falls back to PRAMETERERROR when result is absent; the cast keeps codes the enum
            // does not name.
            result = (EN_USEMULTIPROPS_RESULT)Utils.GetInt(jo, "result", (int)EN_USEMULTIPROPS_RESULT.PRAMETERERROR);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 兑换礼包码：0 成功，1 不存在，2 过期，3 已使用
/// </summary>
public class packageCode : NetMessage
{
    public int result = -1;
    public packageCode(JsonObject jo)
        : base("packageCode", jo)
    {
        try
        {
            // Stays -1 when absent, which lies outside the documented 0 to 3 codes.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 检查昵称：改名是否要花费
/// </summary>
public class checkPlayerNickName : NetMessage
{
    public bool needCost;
    public checkPlayerNickName(JsonObject jo)
        : base("checkPlayerNickName", jo)
    {
        try
        {
            // Read with GetBool and false as the fallback, so a missing key means no cost.
            needCost = Utils.GetBool(jo, "needCost", false);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 修改玩家信息
/// </summary>
public class ModifyPlayerInfo : NetMessage
{
    public int result = -1;
    public ModifyPlayerInfo(JsonObject jo)
        : base("ModifyPlayerInfo", jo)
    {
        try
        {
            // Raw result code with -1 as the fallback.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 赠送道具
/// </summary>
public class donateByNickName : NetMessage
{
    public int result = -100;
    public donateByNickName(JsonObject jo)
        : base("donateByNickName", jo)
    {
        try
        {
            // Like registration, falls back to -100 rather than -1.
            result = Utils.GetInt(jo, "result", -100);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 分享
/// </summary>
public class share : NetMessage
{
    public int result = -1;
    public share(JsonObject jo)
        : base("share", jo)
    {
        try
        {
            // Raw result code with -1 as the fallback.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 领取救济金
/// </summary>
public class gainAlms : NetMessage
{
    public int result = -1;
    public gainAlms(JsonObject jo)
        : base("gainAlms", jo)
    {
        try
        {
            // Raw result code with -1 as the fallback.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 抽奖状态：1 可以领取
/// </summary>
public class dealLuckyDraw : NetMessage
{
    public int result = -1;
    public dealLuckyDraw(JsonObject jo)
        : base("dealLuckyDraw", jo)
    {
        try
        {
            // Stays -1 when absent, which differs from the documented 1.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 炮台
/// <summary>
/// 领取炮台等级或锻造奖励
/// </summary>
public class getGunOrForgeAward : NetMessage
{
    public int result = -1;
    public List<Item> awards = new List<Item>();
    public getGunOrForgeAward(JsonObject jo)
        : base("getGunOrForgeAward", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // awards is replaced only on a 0 result; otherwise it stays the empty list created by
            // the initializer.
            if (result == 0)
            {
                awards = Item.CreateItemListFromJson(Utils.GetJson(jo, "award"));
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 更换炮台
/// </summary>
public class changeEquipment : NetMessage
{
    public int result = -1;
    public changeEquipment(JsonObject jo)
        : base("changeEquipment", jo)
    {
        try
        {
            // Raw result code with -1 as the fallback.
            result = Utils.GetInt(jo, "result", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 购买炮台：eqs 为 { 炮台Id: 1 装备中 / 0 已拥有 }
/// </summary>
public class buyBattery : NetMessage
{
    public int result = -100;
    public JsonObject eqs;
    public buyBattery(JsonObject jo)
        : base("buyBattery", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -100);
            // The server key is equipment; it is stored in eqs as raw JSON.
            eqs = Utils.GetJson(jo, "equipment");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 排行榜
/// <summary>
/// 排行榜；message 为整个回包（getAwardStatus、selfLastWeekRank）
/// </summary>
public class requestRank : NetMessage
{
    public JsonObject message;
    public JsonArray rankList;
    public int selfRank = -1;
    public ulong selfValue;
    public ulong awardPoolValue;        // 彩金池
    public ulong lastWeekPoolValue;     // 上周彩金池
    public int remainTime;              // 彩金倒计时（秒）
    public JsonObject LastWeekRank;     // 上周第一名
    public JsonObject LastWeekDeatil;   // 上周排行 { 名次: 玩家 }
    public requestRank(JsonObject jo)
        : base("requestRank", jo)
    {
        try
        {
            // message keeps a reference to the whole body so keys not copied into fields can still
            // be read from it.
            message = jo;
            rankList = Utils.GetArray(jo, "rankList");
            selfRank = Utils.GetInt(jo, "selfRank", -1);
            // Score-like values are read as ulong with 0 as the fallback, while selfRank falls
            // back to -1.
            selfValue = Utils.GetULong(jo, "selfValue", 0);
            awardPoolValue = Utils.GetULong(jo, "awardPoolValue", 0);
            lastWeekPoolValue = Utils.GetULong(jo, "lastWeekPoolValue", 0);
            remainTime = Utils.GetInt(jo, "remainTime", 0);
            // The server keys lastWeekRank and lastWeekDetail fill LastWeekRank and
            // LastWeekDeatil.
            LastWeekRank = Utils.GetJson(jo, "lastWeekRank");
            LastWeekDeatil = Utils.GetJson(jo, "lastWeekDetail");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 消消乐排行：自己的名次和分数
/// </summary>
public class requestPopRank : NetMessage
{
    public JsonObject SelfRank;
    public requestPopRank(JsonObject jo)
        : base("requestPopRank", jo)
    {
        try
        {
            // Here selfRank is a nested object, not the int used by requestRank.
            SelfRank = Utils.GetJson(jo, "selfRank");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 上周所在的排行榜分组
/// </summary>
public class getGroundInfo : NetMessage
{
    public string name = string.Empty;
    public string id = string.Empty;
    public string data = string.Empty;
    public getGroundInfo(JsonObject jo)
        : base("getGroundInfo", jo)
    {
        try
        {
            // All three values are read as strings with empty fallbacks.
            name = Utils.GetString(jo, "name", string.Empty);
            id = Utils.GetString(jo, "id", string.Empty);
            data = Utils.GetString(jo, "data", string.Empty);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 商城与充值
/// <summary>
/// 商城购买/兑换；message 为缺少的道具名
/// </summary>
public class buyGoodsFromShop : NetMessage
{
    public bool result;
    public string message = string.Empty;
    public int times;                   // 已兑换次数
    public int serverLimit;             // 全服剩余数量
    public buyGoodsFromShop(JsonObject jo)
        : base("buyGoodsFromShop", jo)
    {
        try
        {
            // result is true only for 0; message, times and serverLimit are read whatever result
            // is.
            result = Utils.GetInt(jo, "result", -1) == 0;
            message = Utils.GetString(jo, "message", string.Empty);
            times = Utils.GetInt(jo, "times", 0);
            serverLimit = Utils.GetInt(jo, "serverLimit", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 兑换商品列表：刷新每个商品的已兑换次数和全服剩余
/// </summary>
public class GetExchangeGoodsListResp : NetMessage
{
    public GetExchangeGoodsListResp(JsonObject jo)
        : base("GetExchangeGoodsListResp", jo)
    {
        try
        {
            JsonObject data = Utils.GetJson(jo, "data");
            // For each key of data, the key is parsed with Utils.TryParseInt as the goods id, and
            // that goods' times and serverLimit (0 when missing) are passed to
            // ExchangeShop.UpdateExchangeItem.
            Utils.ForEach(data, (k, v) =>
            {
                JsonObject goods = Utils.GetJson(data, k);
                Singleton<ExchangeShop>.Instance().UpdateExchangeItem(Utils.TryParseInt(k), Utils.GetInt(goods, "times", 0), Utils.GetInt(goods, "serverLimit", 0));
            });
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 兑换记录
/// </summary>
public class ExchangeGoodsRecordResp : NetMessage
{
    public List<ExchangeRecord> records = new List<ExchangeRecord>();
    public ExchangeGoodsRecordResp(JsonObject jo)
        : base("ExchangeGoodsRecordResp", jo)
    {
        try
        {
            // Each array element is cast with as, so a non-object element reaches ExchangeRecord
            // as null.
            foreach (object record in Utils.GetArray(jo, "records"))
            {
                records.Add(new ExchangeRecord(record as JsonObject));
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 领取月卡每日奖励：1 成功
/// </summary>
public class getMotnthCardAward : NetMessage
{
    public int result = -1;
    public List<Item> Awards = new List<Item>();
    public getMotnthCardAward(JsonObject jo)
        : base("getMotnthCardAward", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // Awards is parsed whatever value result has, unlike getGunOrForgeAward.
            Awards = Item.CreateItemListFromJson(Utils.GetJson(jo, "award"));
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 月卡信息：存入 MonthCardMgr（{ 月卡类型: { isGainAward, remainDays } }）
/// </summary>
public class GetMonthCard : NetMessage
{
    public GetMonthCard(JsonObject jo)
        : base("GetMonthCard", jo)
    {
        try
        {
            JsonObject data = Utils.GetJson(jo, "data");
            // A fresh dictionary keyed by card type is filled first and only then assigned to
            // MonthDic, so the old contents are replaced in one step.
            Dictionary<string, MonthCardInfo> dic = new Dictionary<string, MonthCardInfo>();
            Utils.ForEach(data, (k, v) =>
            {
                dic[k] = new MonthCardInfo(Utils.GetJson(data, k));
            });
            Singleton<MonthCardMgr>.Instance().MonthDic = dic;
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 今日充值提示
/// </summary>
public class queryDailyChargeInfo : NetMessage
{
    public bool needShow;
    public string showString = string.Empty;
    public queryDailyChargeInfo(JsonObject jo)
        : base("queryDailyChargeInfo", jo)
    {
        try
        {
            // needShow is read with GetBool and false as the fallback; showString falls back to
            // empty.
            needShow = Utils.GetBool(jo, "needShow", false);
            showString = Utils.GetString(jo, "showString", string.Empty);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 已充值过的商品 { 商品Id: 次数 }
/// </summary>
public class getAllChargeStatus : NetMessage
{
    public JsonObject goodsJson;
    public getAllChargeStatus(JsonObject jo)
        : base("getAllChargeStatus", jo)
    {
        try
        {
            // The server key goods is stored in goodsJson as raw JSON.
            goodsJson = Utils.GetJson(jo, "goods");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 幸运红包
/// <summary>
/// 红包清单 { 红包Id: 状态 } 和开放时间
/// </summary>
public class RequirLuckyPackets : NetMessage
{
    public JsonObject packets;
    public long nextOpenTime = -1;
    public long nextCloseTime = -1;
    public RequirLuckyPackets(JsonObject jo)
        : base("RequirLuckyPackets", jo)
    {
        try
        {
            // packets stays null when the key is absent; both times fall back to -1.
            packets = jo.ContainsKey("packets") ? Utils.GetJson(jo, "packets") : null;
            nextOpenTime = Utils.GetLong(jo, "nextOpenTime", -1);
            nextCloseTime = Utils.GetLong(jo, "nextCloseTime", -1);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 开红包：code -1 为 VIP 等级不足
/// </summary>
public class openLuckyAward : NetMessage
{
    public bool result;
    public int code = -100;
    public List<Item> awards = new List<Item>();
    public openLuckyAward(JsonObject jo)
        : base("openLuckyAward", jo)
    {
        try
        {
            // code keeps the raw result with -100 as the fallback, result is true only for 0, and
            // awards is parsed regardless.
            code = Utils.GetInt(jo, "result", -100);
            result = code == 0;
            awards = Item.CreateItemListFromJson(Utils.GetJson(jo, "award"));
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 鱼王
/// <summary>
/// 下一次鱼王
/// </summary>
public class FishKingNextTime : NetMessage
{
    public int result = -1;
    public int leftSecond;
    public string name = string.Empty;
    public FishKingNextTime(JsonObject jo)
        : base("FishKingNextTime", jo)
    {
        try
        {
            // result falls back to -1, leftSecond to 0 and name to an empty string.
            result = Utils.GetInt(jo, "result", -1);
            leftSecond = Utils.GetInt(jo, "leftSecond", 0);
            name = Utils.GetString(jo, "name", string.Empty);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 鱼王奖励：0 领取成功，1 有奖励可领
/// </summary>
public class FishKingGetAward : NetMessage
{
    public int result = -1;
    public Item award;
    public FishKingGetAward(JsonObject jo)
        : base("FishKingGetAward", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // award is parsed whatever value result has.
            award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"));
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 当前鱼王房间信息
/// </summary>
public class FishKingRoomInfo : NetMessage
{
    public int leftSecond;
    public ulong goldAward;
    public JsonArray rankList;          // 前几名的分数
    public int selfRank = -1;
    public ulong selfScore;
    public FishKingRoomInfo(JsonObject jo)
        : base("FishKingRoomInfo", jo)
    {
        try
        {
            leftSecond = Utils.GetInt(jo, "leftSecond", 0);
            goldAward = Utils.GetULong(jo, "goldAward", 0);
            // rankList is kept as raw JSON; the scores are read as ulong with 0 as the fallback.
            rankList = Utils.GetArray(jo, "rankList");
            selfRank = Utils.GetInt(jo, "selfRank", -1);
            selfScore = Utils.GetULong(jo, "selfScore", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 转盘
/// <summary>
/// 转盘抽奖：index 为中奖格子
/// </summary>
public class GainPanReward : NetMessage
{
    public TurnTableCode code = TurnTableCode.FAIL;
    public int index;
    public GainPanReward(JsonObject jo)
        : base("GainPanReward", jo)
    {
        try
        {
            // The server key result is stored as a TurnTableCode in code, with FAIL as the
            // fallback; index falls back to 0.
            code = (TurnTableCode)Utils.GetInt(jo, "result", (int)TurnTableCode.FAIL);
            index = Utils.GetInt(jo, "index", 0);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 转盘大奖记录
/// </summary>
public class PanRewardBigHistory : NetMessage
{
    public List<PrizeWinnerData> PWDList = new List<PrizeWinnerData>();
    public PanRewardBigHistory(JsonObject jo)
        : base("PanRewardBigHistory", jo)
    {
        try
        {
            foreach (object o in Utils.GetArray(jo, "list"))
            {
                // Each element is cast with as; the winner's fields fall back to empty strings, -1
                // for itemID and 0 for itemNum.
                JsonObject winner = o as JsonObject;
                PWDList.Add(new PrizeWinnerData
                {
                    name = Utils.GetString(winner, "name", string.Empty),
                    uid = Utils.GetString(winner, "uid", string.Empty),
                    itemID = Utils.GetInt(winner, "itemID", -1),
                    itemNum = Utils.GetInt(winner, "itemNum", 0),
                });
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 网页
/// <summary>
/// 打开活动网页的令牌
/// </summary>
public class GetPagePermission : NetMessage
{
    public string token = string.Empty;
    public GetPagePermission(JsonObject jo)
        : base("GetPagePermission", jo)
    {
        try
        {
            // token falls back to an empty string when the server sends none.
            token = Utils.GetString(jo, "token", string.Empty);
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion
