/*
 * Turns server JSON replies into typed message objects, one class per reply type, each passing its
 * reply name and the raw object to the NetMessage base constructor. Most constructors read an
 * integer status under "result" (two read "code", and GetNuclearWarTableInfo derives it from an
 * array's size). On success they pull the payload from "data" or another named key, usually
 * through a factory method of the payload type; on failure they set a message, which may be
 * literal text, a localization key or an already localized string. Any exception during parsing is
 * routed to DoWhenAnalysisError, and fields assigned before the throw keep their values. Two
 * replies also write into shared singletons: NuclearWarMgr's OpenLimitEnergy flag and
 * MatchRoomMgr's RoomInfo.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using FrameWork;

#region 活动
/// <summary>
/// 领取活动礼物
/// </summary>
public class GetActiveAwardMes : NetMessage
{
    /// <summary>
    /// Starts at -1 so that a parse which throws before the status is read still looks like a
    /// failure to callers checking for 0.
    /// </summary>
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// Holds the reply's "data" object, and is only assigned when result is 0; on any other status
    /// it stays null.
    /// </summary>
    public JsonObject json;
    public GetActiveAwardMes(JsonObject jo)
        : base("GetActiveAwardMes", jo)
    {
        try
        {
            // A status of 0 is success; any other value, for example -2, falls to the generic
            // failure text and json is left null.
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                json = Utils.GetJson(jo, "data");
            }
            else
            {
                this.message = "获取奖励失败";
            }
        }
        catch (Exception)
        {
            // Missing keys or wrong value types raise here; result keeps whatever was already
            // read, so callers see either -1 or the parsed status.
            DoWhenAnalysisError();
        }
    }
}

/// <summary>
/// 领取活动砸金蛋物
/// </summary>
public class GetActiveBreakEggMes : NetMessage
{
    public JsonObject json;
    public int result = -1;
    public string message = string.Empty;
    public GetActiveBreakEggMes(JsonObject jo)
        : base("GetActiveBreakEggMes", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            // The data object is read before the status is examined because the -3 branch below
            // looks inside it for a server-supplied error text.
            json = Utils.GetJson(jo, "data");
            /*0成功, -6 参数错误, -1 活动已过时, -7 用户错误, -3道具不足, -5抽奖次数不足*/
            if (result == 0) { }
            else if (result == -6)
            {
                this.message = "参数错误";
            }
            else if (result == -1)
            {
                this.message = "活动已过时";
            }
            else if (result == -7)
            {
                this.message = "用户错误";
            }
            else if (result == -3)
            {
                // A server errMsg overrides the default only when the key exists and its value is
                // non-empty; for example, result -3 with errMsg "" still gets the built-in text.
                if (json.ContainsKey("errMsg") && !string.IsNullOrEmpty(Utils.GetString(json, "errMsg")))
                {
                    this.message = Utils.GetString(json, "errMsg");
                }
                else
                {
                    this.message = "道具不足";
                }
            }
            else if (result == -5)
            {
                this.message = "抽奖次数不足";
            }
            else
            {
                // Any status not listed above, such as -2 or 1, gets this catch-all activity error
                // text.
                this.message = "活动异常";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }

    }
}

#endregion 活动


#region 补给礼包
/// <summary>
/// 请求补给礼包信息
/// </summary>
public class GetSupplyPackageInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// Built only on result 0; stays null for any other status, so callers must check result before
    /// using it.
    /// </summary>
    public SupplyPackageInfo supplyInfo;
    public GetSupplyPackageInfo(JsonObject jo)
        : base("GetSupplyPackageInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // The factory receives only the "data" sub-object, not the whole reply.
                supplyInfo = SupplyPackageInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                this.message = "获取补给礼包失败";
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region GM信息
/// <summary>
/// 请求服务器获取GM消息
/// </summary>
public class GetGMMessageInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// Null unless result is 0; a non-zero status sets the "no GM message" text instead.
    /// </summary>
    public GMMessageInfo gmMessageInfo;
    public GetGMMessageInfo(JsonObject jo)
        : base("GetGMMessageInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                gmMessageInfo = GMMessageInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                this.message = "没有GM消息";
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 更新信息
/// <summary>
/// 请求服务器更新信息
/// </summary>
public class GetUpdataVersionInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public UpdataVersionInfo updataInfo;
    public GetUpdataVersionInfo(JsonObject jo)
        : base("GetUpdataVersionInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // Version details are built from the "data" sub-object; any other status leaves
                // updataInfo null and sets the "no update" text.
                updataInfo = UpdataVersionInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                this.message = "没有更新消息";
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 新手充值信息
/// <summary>
/// 请求新手充值信息
/// </summary>
public class GetNewPlayAccRechangeInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public NewPlayAccRechangeInfo newPlayAccRechangeInfo;
    public GetNewPlayAccRechangeInfo(JsonObject jo)
        : base("GetNewPlayAccRechangeInfo", jo)
    {
        try
        {
            // Unlike most replies here, a failure only writes an error log line; message stays
            // empty, so result is the only failure signal for callers.
            result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                newPlayAccRechangeInfo = NewPlayAccRechangeInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                Debuger.LogError("@Error Net GetSupplyPackageInfo Error");
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 小额抢购礼包
/// <summary>
/// 小额抢购礼包信息
/// </summary>
public class SmallGiftInfo
{
    /// <summary>
    /// Goods id as read from the JSON entry itself.
    /// </summary>
    public int goodsId;//商品id
    public string desc;//描述
    public int price;//售价
    public int buyTimes;//已经购买次数
    public int maxBuyTimes;//最大购买次数
    public List<Item> awards;//奖励
    /// <summary>
    /// Reads one gift entry; all scalar fields come from keys inside jo, so the entry object must
    /// carry its own goodsId.
    /// </summary>
    public SmallGiftInfo(int goodsId, JsonObject jo)
    {
        // Ensures awards is non-null even when the entry has no "awards" object or that object is
        // empty.
        awards = new List<Item>();
        this.goodsId = Utils.GetInt(jo, "goodsId");
        this.desc = Utils.GetString(jo, "desc");
        this.price = Utils.GetInt(jo, "price");
        this.buyTimes = Utils.GetInt(jo, "buyTimes");
        this.maxBuyTimes = Utils.GetInt(jo, "maxBuyTimes");

        JsonObject awardJson = Utils.GetJson(jo, "awards");
        // "awards" maps item-id strings to counts; for example {"1001": 5, "1002": 2} becomes two
        // Items, (1001, 5) and (1002, 2), in the order ForEach visits them.
        if (awardJson != null && awardJson.Count > 0)
        {
            this.awards = new List<Item>();
            Utils.ForEach(awardJson, (k, v) =>
            {
                int toolId = Utils.TryParseInt(k);
                int num = Utils.TryParseInt(v);
                Item item = new Item(toolId, num);
                this.awards.Add(item);
            });
        }
    }
}
/// <summary>
/// 小额抢购礼包
/// </summary>
public class SmallGiftMessage : NetMessage
{
    public Dictionary<int, SmallGiftInfo> giftInfos;
    /// <summary>
    /// True only when every gift has reached its purchase cap; stays false (the bool default) if
    /// the status is non-zero.
    /// </summary>
    public bool isOverTody;
    public int result = -1;
    public string message = string.Empty;
    public SmallGiftMessage(JsonObject jo)
        : base("SmallGiftMessage", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // Created only on success; a non-zero status leaves giftInfos null.
                giftInfos = new Dictionary<int, SmallGiftInfo>();
                // Assumed sold out until some gift with purchases left is found; an empty or
                // missing "data" object therefore leaves it true with an empty dictionary.
                isOverTody = true;
                JsonObject tableIndex = Utils.GetJson(jo, "data");
                if (tableIndex != null && tableIndex.Count > 0)
                {
                    Utils.ForEach(tableIndex, (k, v) =>
                    {
                        int key = Utils.TryParseInt(k);
                        // Each value must itself be a JSON object; anything else throws
                        // InvalidCastException and the catch runs with the gifts read so far.
                        JsonObject value = (JsonObject)v;
                        var info = new SmallGiftInfo(key, value);
                        // The parsed outer key, not the entry's goodsId field, becomes the
                        // dictionary key; a repeated key makes Dictionary.Add throw
                        // ArgumentException.
                        giftInfos.Add(key, info);
                        // One gift below its cap is enough to clear the flag; for example gifts at
                        // 3/3 and 1/2 purchases give isOverTody false, while 3/3 and 2/2 keep it
                        // true.
                        if (info.buyTimes < info.maxBuyTimes)
                        {
                            isOverTody = false;
                        }
                    });
                }
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 充值5元领50元话费
/// <summary>
/// 收到5元领50元话费任务信息
/// </summary>
public class GetFiveBillInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// Null unless result is 0; failures only log and leave message empty.
    /// </summary>
    public FiveBillInfo fiveBillInfo;
    public GetFiveBillInfo(JsonObject jo)
        : base("GetFiveBillInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // Task information comes from the "data" sub-object.
                fiveBillInfo = FiveBillInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                Debuger.LogError("@Error Net GetFiveBillInfo Error");
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求领取充值任务清零奖励
/// <summary>
/// 收到领取任务奖励
/// </summary>
public class GetRealBillInfo : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// Null unless result is 0; as with the other bill replies, a failure only logs and sets no
    /// message.
    /// </summary>
    public RealBillInfo realBillInfo;
    public GetRealBillInfo(JsonObject jo)
        : base("GetRealBillInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                realBillInfo = RealBillInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                Debuger.LogError("@Error Net GetRealBillInfo Error");
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求换桌
/// <summary>
/// Reply to a change-table request: on success carries the target table, room and frame ids;
/// otherwise a failure text.
/// </summary>
public class GetChangeTabMes : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    /// <summary>
    /// The -1 and empty defaults remain on any non-zero status or when parsing throws before these
    /// lines.
    /// </summary>
    public int tableID = -1;
    public int roomId = -1;
    public string gameFrameId = string.Empty;
    public GetChangeTabMes(JsonObject js)
        : base("GetChangeTabMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                JsonObject databody = Utils.GetJson(js, "data");
                this.tableID = Utils.GetInt(databody, "tableID");
                // The JSON key is "roomID" with upper-case ID, while the field is roomId.
                this.roomId = Utils.GetInt(databody, "roomID");
                this.gameFrameId = Utils.GetString(databody, "gameFrameId");
            }
            else if (result == -11)
            {
                // -11 means no table is available to switch to; every other non-zero status gets
                // the general failure text.
                message = "暂无可换的桌";
            }
            else
            {
                message = "换桌失败";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求鱼王石榴邀请奖励
/// <summary>
/// Reply to an invite-reward request; the status is turned into a message, which is a localization
/// key for the listed codes and localized text otherwise.
/// </summary>
public class NineInviteMes : NetMessage
{
    public List<Item> award;// { 道具id, 道具数量 }, { 道具id, 道具数量 }
    public int result = -1;
    public string message = string.Empty;
    public NineInviteMes(JsonObject js)
        : base("NineInviteMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            // Codes 3 and -4 through -9 map to fixed keys; every other value, 0 included, goes to
            // the default branch.
            switch (result)
            {
                case 3:
                    // These branches store the key itself; callers have to localize it before
                    // display.
                    message = "TEXT_NINEINVITE_MES_01";
                    break;
                case -4:
                    message = "TEXT_NINEINVITE_MES_02";
                    break;
                case -5:
                    message = "TEXT_NINEINVITE_MES_03";
                    break;
                case -6:
                    message = "TEXT_NINEINVITE_MES_04";
                    break;
                case -7:
                    message = "TEXT_NINEINVITE_MES_05";
                    break;
                case -8:
                    message = "TEXT_NINEINVITE_MES_06";
                    break;
                case -9:
                    message = "TEXT_NINEINVITE_MES_07";
                    break;
                default:
                    // The default branch localizes immediately and formats with the status as
                    // argument {0}; for example result 12 puts 12 into any {0} placeholder of that
                    // template.
                    message = string.Format(Localization.Get("TEXT_NINEINVITE_MES_08"), result);
                    break;
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }

}
#endregion
#region 领取九层塔四个排行榜奖励
/// <summary>
/// Reply to claiming the tower ranking rewards: a list of Items on success, a failure text
/// otherwise.
/// </summary>
public class GetNineAwardMes : NetMessage
{
    public List<Item> award;
    public int result = -1;
    public string message = string.Empty;
    public GetNineAwardMes(JsonObject js)
        : base("GetNineAwardMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                if (award == null)
                {
                    award = new List<Item>();
                }
                // The reward list is built from the whole "data" object; the factory's result
                // replaces whatever award held.
                award = Item.CreateItemListFromJson(Utils.GetJson(js, "data"));
            }
            else
            {
                message = "领取鱼王塔奖励失败";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }

}
#endregion 领取九层塔四个排行榜奖励

#region 获取九层塔个人信息
/// <summary>
/// Reply carrying the player's own tower record on success.
/// </summary>
public class GetNineTwSelfMes : NetMessage
{
    public NineTowerSelfInfo NineTowerSelf;
    public int result = -1;
    public string message = string.Empty;
    public GetNineTwSelfMes(JsonObject js)
        : base("GetNineTwSelfMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                // Built from "data"; a non-zero status leaves it null and sets the retry text.
                NineTowerSelf = NineTowerSelfInfo.CreateFromJsonObject(Utils.GetJson(js, "data"));
            }
            else
            {
                message = "获取九层塔信息异常,请稍后重试";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }

}
#endregion

#region 请求九层塔排行榜信息
/// <summary>
/// Reply with the tower leaderboard plus the player's own ranking entry.
/// </summary>
public class GetNineTwRankMes : NetMessage
{
    public Dictionary<int, NineTowerRankItem> NineTowerRankList;
    public NineTowerRankItem NineTowerRankSelf;
    public int result = -1;
    public string message = string.Empty;
    public GetNineTwRankMes(JsonObject js)
        : base("GetNineTwRankMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                if (NineTowerRankList == null)
                {
                    NineTowerRankList = new Dictionary<int, NineTowerRankItem>();
                }
                // Entries come from the top-level "rank" array, not from "data".
                NineTowerRankList = NineTowerRankItem.CreateListFromJsonObject(Utils.GetArray(js, "rank"));
                // The player's entry is built from "personalRecord", whose own "rank" value is
                // also passed separately as the first argument.
                NineTowerRankSelf = NineTowerRankItem.CreateFromJsonObject(Utils.GetInt(Utils.GetJson(js, "personalRecord"), "rank"), Utils.GetJson(js, "personalRecord"));

            }
            else
            {
                message = "获取九层塔排行异常,请稍后重试";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请队膜拜
/// <summary>
/// Reply to a worship action; on success award holds the granted items.
/// </summary>
public class OnWorshipMes : NetMessage
{
    public List<Item> award;
    public int result = -1;
    public string message = string.Empty;
    public OnWorshipMes(JsonObject js)
        : base("OnWorshipMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                if (award == null)
                {
                    award = new List<Item>();
                }
                // Rewards sit two levels down, under data.award.
                award = Item.CreateItemListFromJson(Utils.GetJson(Utils.GetJson(js, "data"), "award"), false);
            }
            else
            {
                // The failure message is a localization key, not display text.
                message = "TEXT_GREATRANK_MESSAGE_0";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }
}
#endregion
#region 请队封神榜
public class GetGreatRankMes : NetMessage
{
    /// <summary>
    /// Built from "data" only on success; the failure message is a localization key.
    /// </summary>
    public GreatRankInfo greatRankInfo;
    public int result = -1;
    public string message = string.Empty;
    public GetGreatRankMes(JsonObject js)
        : base("GetGreatRankMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                if (greatRankInfo == null)
                {
                    greatRankInfo = new GreatRankInfo();
                }
                greatRankInfo = GreatRankInfo.CreateFromJsonObject(Utils.GetJson(js, "data"));
            }
            else
            {
                message = "TEXT_GREATRANK_MESSAGE_1";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求膜拜记录
public class GetWorshipRecoMes : NetMessage
{
    /// <summary>
    /// Records list from the top-level "data" array, replaced wholesale by the factory result on
    /// success.
    /// </summary>
    public List<WorshipRecordInfo> worshipRecordInfolist;
    public int result = -1;
    public string message = string.Empty;
    public GetWorshipRecoMes(JsonObject js)
        : base("GetWorshipRecoMes", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            if (result == 0)
            {
                if (worshipRecordInfolist == null)
                {
                    worshipRecordInfolist = new List<WorshipRecordInfo>();
                }
                worshipRecordInfolist = WorshipRecordInfo.CreateListFromJsonObject(Utils.GetArray(js, "data"));
            }
            else
            {
                message = "TEXT_GREATRANK_MESSAGE_2";
            }
        }
        catch (Exception)
        {
            this.DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求每日礼包信息
/// <summary>
/// Reply with daily gift details; result has no -1 default here, so a parse that throws before
/// reading it leaves 0.
/// </summary>
public class GetDailyGiftMes : NetMessage
{
    public int result;
    public DailyGiftInfo dailyGiftInfo;
    public string message = string.Empty;
    public GetDailyGiftMes(JsonObject jo)
        : base("GetDailyGiftMes", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                if (dailyGiftInfo == null)
                {
                    dailyGiftInfo = new DailyGiftInfo();
                }
                // Details come from "data"; failure sets a localization key instead.
                dailyGiftInfo = DailyGiftInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else
            {
                message = "TEXT_DAYGIFT_MESSAGE";
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求幸运红包信息
/// <summary>
/// Reply with the lucky red-packet broadcast: a featured entry and a list of recent entries.
/// </summary>
public class GetBroadcastRecordInfo : NetMessage
{
    public int result;
    public BroadcastItem broadcastFirst;
    public List<BroadcastItem> broadcastRecoList;
    public string message = string.Empty;
    public GetBroadcastRecordInfo(JsonObject jo)
        : base("GetBroadcastRecordInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            // The body is read before the status check, so a reply missing "data" can throw here
            // even when the status is non-zero.
            JsonObject body = Utils.GetJson(jo, "data");
            if (result == 0)
            {
                if (broadcastFirst == null)
                {
                    broadcastFirst = new BroadcastItem();
                }
                if (broadcastRecoList == null)
                {
                    broadcastRecoList = new List<BroadcastItem>();
                }
              // The featured entry comes from "firstInfo2" and the list from the "showList2"
              // array, both inside data.
              broadcastFirst  = BroadcastItem.CreateFromJsonObject(Utils.GetJson(body, "firstInfo2"));
                broadcastRecoList = BroadcastItem.CreateListFromJsonObject(Utils.GetArray(body, "showList2"));
            }
            else
            {
                message = "TEXT_BROADCAST_MESSAGE_0";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 发送邀请码给服务器验证
/// <summary>
/// Reply to an invite-code check; on success carries the dragon-nest table and its current fight
/// state.
/// </summary>
public class VerifyDragonInviteCode : NetMessage
{
    public int result = -1;
    public string message = string.Empty;//返回消息
    public int tableID = -1;//桌子编号
    public string name = string.Empty;//拥有者名字
    public string gameFrameId = string.Empty;
    public int leftSecond;
    public DragonProgress _dragonProgress;
    public DragonBombTemplate _dragonStatus;
    public int curHp;
    public int fullHp;
    public float gold;
    public int goldItem;
    public int nestNum;
    /// <summary>
    /// Keeps Challenged unless a successful reply supplies "isFinished".
    /// </summary>
    public DragonNestStatus isFinished = DragonNestStatus.Challenged;
    public VerifyDragonInviteCode(JsonObject js)
        : base("VerifyDragonInviteCode", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            switch (result)
            {
                case 0:
                    JsonObject body = Utils.GetJson(js, "data");
                    tableID = Utils.GetInt(body, "tableID");
                    name = Utils.GetString(body, "name");
                    // "rtime" is in milliseconds and integer division truncates to whole seconds;
                    // for example 65500 becomes 65.
                    leftSecond = (int)(Utils.GetLong(body, "rtime") / 1000);
                    gameFrameId = Utils.GetString(body, "gameFrameId");
                    // C# enum casts do not validate, so an undefined progress number is stored
                    // as-is.
                    _dragonProgress = (DragonProgress)Utils.GetInt(body, "progress");
                    // The numeric status is a key into the loaded template table; if this lookup
                    // throws, curHp and the fields after it keep their defaults and the catch
                    // runs.
                    _dragonStatus = TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[Utils.GetInt(body, "status")];
                    curHp = Utils.GetInt(body, "curHP");
                    // Drained gold is read as a float, while drained items are an int count.
                    gold = Utils.GetFloat(body, "drainGold");
                    goldItem = Utils.GetInt(body, "drainItem");
                    nestNum = Utils.GetInt(body, "nestNum");
                    isFinished = (DragonNestStatus)Utils.GetInt(body, "isFinished");
                    break;
                // -40 has its own localized text; every other non-zero status gets the general
                // one.
                case -40:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_04");
                    break;
                default:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_05");
                    break;
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 创建神龙巢桌子
/// <summary>
/// Reply to creating a dragon-nest table; on success carries the invite code and its remaining
/// lifetime.
/// </summary>
public class CreateDragonNestTable : NetMessage
{
    public string inviteCode = string.Empty;
    public int leftSecond;
    public int result = -1;
    public string message = string.Empty;
    public CreateDragonNestTable(JsonObject js)
        : base("CreateDragonNestTable", js)
    {
        try
        {
            this.result = Utils.GetInt(js, "result");
            switch (result)
            {
                case 0:
                    // Code and expiry are read from the top level of the reply, not from a "data"
                    // object.
                    inviteCode = Utils.GetString(js, "code");
                    // "expire" is in milliseconds; dividing by 1000 and truncating gives seconds,
                    // for example 1800999 becomes 1800.
                    leftSecond = (int)(Utils.GetLong(js, "expire") / 1000);
                    break;
                // Note the positive 40 and 105 cases next to the negative -10; unlisted codes get
                // the general text.
                case -10:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_01");
                    break;
                case 40:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_02");
                    break;
                case 105:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_09");
                    break;
                default:
                    message = Localization.Get("TEXT_INVITEROOM_MESSAGE_03");
                    break;
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 通过角色id获得对应代言的神龙巢桌子信息
/// <summary>
/// Reply with the table the player hosts; only the table info is parsed.
/// </summary>
public class GetSelfNestInfo : NetMessage
{
	public int result;
	public int leftSecond;
	public SelfDragonNestInfo selfNestInfo;
	public string Code;
	public string message = string.Empty;
    public GetSelfNestInfo(JsonObject jo)
        : base("GetSelfNestInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                if (selfNestInfo == null)
                {
                    selfNestInfo = new SelfDragonNestInfo();
                }
                // Built from "tableInfo" rather than "data"; a non-zero status leaves it null with
                // an empty message.
                selfNestInfo = SelfDragonNestInfo.CreateFromJsonObject(Utils.GetJson(jo, "tableInfo"));
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求神龙巢桌子
/// <summary>
/// Reply listing the dragon-nest tables.
/// </summary>
public class GetDragonNestTableInfo : NetMessage
{
    public List<DragonNestInfo> NestInfoList;
    public int result;
    public string message = string.Empty;
    public GetDragonNestTableInfo(JsonObject jo)
        : base("GetDragonNestTableInfo", jo) 
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                if (NestInfoList == null)
                {
                    NestInfoList = new List<DragonNestInfo>();
                }
                // List built from the "data" array on success.
                NestInfoList = DragonNestInfo.CreateListFromJsonObject(Utils.GetArray(jo, "data"));
            }
            else if (result == 103)
            {
                message = "TEXT_DRAGONNEST_MESSAGE_0";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求15元话费信息
public class GetFifteenMission : NetMessage
{
    public int result;
    public string message = string.Empty;
    /// <summary>
    /// Missions keyed by int, built by the factory from the "missions" object.
    /// </summary>
    public Dictionary<int, FifteenHfMissionProgress> fifteenHfMissionProgressDic;
    public GetFifteenMission(JsonObject jo)
        : base("GetFifteenMission", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                if (fifteenHfMissionProgressDic == null)
                {
                    fifteenHfMissionProgressDic = new Dictionary<int, FifteenHfMissionProgress>();
                }
                fifteenHfMissionProgressDic = FifteenHfMissionProgress.CreateListFromJson(Utils.GetJson(jo, "missions"));
            }
            else if (result == 1)
            {
                message = "获取15元话费信息失败";
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求领取15元话费任务奖励
/// <summary>
/// 收到领取任务奖励
/// </summary>
public class GetFifteenHf : NetMessage
{
    public int result;
    public string message = string.Empty;
    public Item award;
    public GetFifteenHf(JsonObject jo)
        : base("GetFifteenHf", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // A single Item is read from the top-level "award" object.
                award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"), false);
            }
            else
            {
                message = "领取话费奖励失败";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求领取15元话费
/// <summary>
/// 收到领取15元话费的信息
/// </summary>
public class GetFetchHfInfo : NetMessage
{
    public int result;
    public FetchHfInfo fifteInfo;
  
    public GetFetchHfInfo(JsonObject jo)
        : base("GetFetchHfInfo", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
            // Both 0 and 2 carry a usable "data" payload; any other status leaves fifteInfo null.
            if (result == 0 || result == 2)
            {
                if (fifteInfo == null)
                {
                    fifteInfo = new FetchHfInfo();
                }
                fifteInfo = FetchHfInfo.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求核弹转盘兑换
/// <summary>
/// Reply to the exchange request; only the status is read, and message is never set.
/// </summary>
public class GetNuclearWarConvert : NetMessage
{
    public int result;
    public string message = string.Empty;
    public GetNuclearWarConvert(JsonObject jo)
        : base("GetNuclearWarConvert", jo)
    {
        try
        {
            this.result = Utils.GetInt(jo, "result");
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion 


#region 请求核弹战场桌子信息
/// <summary>
/// Reply with the battlefield table layout; the status is not read from the reply but derived from
/// the table count.
/// </summary>
public class GetNuclearWarTableInfo : NetMessage
{
    public int result;
    public Dictionary<int, SelectRoomTableInfo> dicTabIdType;
    public GetNuclearWarTableInfo(JsonObject jo)
        : base("GetNuclearWarTableInfo", jo) 
    {
        try
        {
            SimpleJson.JsonArray table = Utils.GetArray(jo, "data");
            // A non-empty array counts as success (0) and an empty one as failure (-1).
            if (table.Count > 0)
            {
                result = 0;
                if (dicTabIdType == null)
                {
                    dicTabIdType = new Dictionary<int, SelectRoomTableInfo>();
                }
                // Keyed by the tab-based factory; the selection-table reply below uses an
                // index-based one instead.
                dicTabIdType = SelectRoomTableInfo.CreateDicFromJoByTab(table);
            }
            else
            {
                result = -1;
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求选场桌子信息
/// <summary>
/// Reply with the room-selection tables for a tab.
/// </summary>
public class GetSelectTableInfoMes : NetMessage
{
    public int result;
    public Dictionary<int, SelectRoomTableInfo> dicTabIdType;
    public GetSelectTableInfoMes(JsonObject jo)
        : base("GetSelectTableInfoMes", jo)
    {
        try
        {
            // The array is read before the status, so a missing "data" key can throw even on a
            // failure status.
            SimpleJson.JsonArray table = Utils.GetArray(jo, "data");
            result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                if (dicTabIdType == null)
                {
                    dicTabIdType = new Dictionary<int, SelectRoomTableInfo>();
                }
                // On success with an empty array the dictionary stays empty but non-null.
                if (table.Count > 0)
                {
                    dicTabIdType = SelectRoomTableInfo.CreateDicFromJoByIndex(table);
                }
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求核弹瞄准镜
/// <summary>
/// Reply for the targeting-scope feature; its raw status is under "code" and is folded into 0 or
/// -1.
/// </summary>
public class GetLimitEnergyMessage : NetMessage
{
    public int result;
    public string message = string.Empty;
    public LimitEnergyMessage limitEnergyMessage;
    public GetLimitEnergyMessage(JsonObject jo)
        : base("GetLimitEnergyMessage", jo)
    {
        try
        {
            // This reply uses "code" instead of "result".
            result = Utils.GetInt(jo, "code");
            // Codes 0, 1, 3 and 4 all count as open and become 0; for example code 3 parses "data"
            // and leaves result 0.
            if (result == 0 || result == 1 || result == 3||result==4)
            {
                result = 0;//正常的开启
                if (limitEnergyMessage == null)
                {
                    limitEnergyMessage = new LimitEnergyMessage();
                }
                limitEnergyMessage = LimitEnergyMessage.CreateFromJsonObject(Utils.GetJson(jo, "data"));
            }
            else if (result == -1 || result == 2)
            {
                if (result == 2)
                {
                    NuclearWarMgr.Instance().OpenLimitEnergy = false;
                }
                result = -1;
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求核弹瞄准器结局
/// <summary>
/// Reply with the targeting-scope outcome: settled award plus the current raw and out-of-line
/// items.
/// </summary>
public class GetLimitEnergyResult : NetMessage
{
    public int result;
    public string message = string.Empty;
    public Item award;//结算物品
    public Item rawItem;//可消融的道具种类
    public Item outLineItem;//可小于红线的道具种类
    public GetLimitEnergyResult(JsonObject jo)
        : base("GetLimitEnergyResult", jo)
    {
        try
        {
            // Status is read from "code", like the targeting-scope info reply.
            result = Utils.GetInt(jo, "code");
            if (result == 0)
            {
                award = Item.CreateItemFromJson(Utils.GetJson(Utils.GetJson(jo, "data"), "award"), false);
                // Each Item is built from the "itemId" and "num" pair inside its data sub-object.
                rawItem = new Item(Utils.GetInt(Utils.GetJson(Utils.GetJson(jo, "data"), "currentRawItem"), "itemId"),
                    Utils.GetInt(Utils.GetJson(Utils.GetJson(jo, "data"), "currentRawItem"), "num"));
                outLineItem = new Item(Utils.GetInt(Utils.GetJson(Utils.GetJson(jo, "data"), "currentOutItem"), "itemId"),
                    Utils.GetInt(Utils.GetJson(Utils.GetJson(jo, "data"), "currentOutItem"), "num"));
            }
            else if (result == -1)
            {
                message = "TEXT_LIMITENERGY_TIP_3";
            }
            else if (result == 1)
            {
                message = "TEXT_LIMITENERGY_TIP_4";
            }
            else if (result == 4)
            {
                message = "TEXT_LIMITENERGY_TIP_5";
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求升级核弹枪
/// <summary>
/// Reply to a gun upgrade; on success carries the new level.
/// </summary>
public class GetNuclearWarUpdate : NetMessage
{
    public int result;
    public int curNuclearGunLevel;
    public string message = string.Empty;
    public GetNuclearWarUpdate(JsonObject jo)
        : base("GetNuclearWarUpdate", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                // The level is the value under a fixed key inside the "nuclearGun" object.
                curNuclearGunLevel = Utils.GetInt(Utils.GetJson(jo, "nuclearGun"), "6601");
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion

#region 请求核弹战场进入随机桌子房间
/// <summary>
/// Reply to a random-table request; tableId stays -1 unless result is 0.
/// </summary>
public class GetRandZone : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public int tableId = -1;
    public GetRandZone(JsonObject jo)
        : base("GetRandZone", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result");
            if (result == 0)
            {
                tableId = Utils.GetInt(Utils.GetJson(jo, "data"), "tableID");
            }
            else if (result == -100)
            {
                message = "没有合适房间可进入";
            }
            else
            {
                // The status is appended to the text; for example result -3 ends the message with
                // -3.
                message = "获取核爆战场数据错误,错误码"+result;
            }

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求核弹合成
public class NuclearCompose : NetMessage
{
    public int result;
    public string message = string.Empty;
    public NuclearCompose(JsonObject jo)
        : base("NuclearCompose", jo)
    {
        try
        {
            result = Utils.GetInt(jo, "result");
            // Both outcomes set a localization key, so message is never empty after a successful
            // parse.
            message =result == 0 ? "TEXT_NUCLEARCOMPOSE_MESSAGE_03" : "TEXT_NUCLEARCOMPOSE_MESSAGE_04";

        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion


#region 请求核弹赛是否可以进入
/// <summary>
/// Reply saying whether the match room may be entered; result is a bool, not a status code.
/// </summary>
public class GetMatchRoomStatus : NetMessage
{
    public bool result;
    /// <summary>
    /// This default text stays when entry is refused and neither specific case below applies.
    /// </summary>
    public string message = "当前核弹赛不可进入，请稍后重试";
    public GetMatchRoomStatus(JsonObject js)
        : base("GetMatchRoomStatus", js)
    {
        try
        {
            // The room info is parsed from the whole reply object, not from a sub-key.
            MatchRoomInfo info = MatchRoomInfo.CreateFromJsonObject(js);
            // Stored on the shared manager before result is checked, so it is updated even when
            // entry is refused; if parsing throws first, the manager keeps its previous info.
            MatchRoomMgr.Instance().RoomInfo = info;
            this.result = info.IsAllow;
            if (!this.result)
            {
                if (info.Status == MatchRoomStatus.Close)
                {
                    this.message = "核弹赛已关闭，不可进入";
                }
                else if (info.Status == MatchRoomStatus.Maintain && info.CurrentBullet == 0)
                {
                    this.message = "今日核弹赛已结束，请明日再来";
                }
            }
        }
        catch (Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
#endregion
