/*
 * Fetches activity data from the server and turns the JSON replies into model objects for the
 * activity screens. A singleton manager sends each request through the shared network singleton.
 * On a nonzero result it shows a popup with the server or mapped message, and most callers then
 * get a null callback. GetActiveInfo fills a shared dictionary of server-supplied item icons and
 * names, keyed by item template id; logout resets it to empty. The per-activity parsers
 * (ActiveInfo1022, 1021, 1004) read that dictionary through CheckItemExit and GetIconName, so it
 * should be filled before they run.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using System;
using FrameWork;

public class ActiveMgr : Singleton<ActiveMgr>
{
    /// <summary>
    /// Item template id to server-supplied item data; stays null until the first GetActiveInfo call
    /// or logout, so readers must null-check it.
    /// </summary>
    public Dictionary<int, ActiveItem> NetActiveItemDic;
    public bool OpenWebActive = true;
    public ActiveMgr ()
    {
        // The logout hook swaps in an empty dictionary, so icons from the previous account's
        // activities are not reused.
        Singleton<GameMgr>.Instance ().AddIntoLogoutDelegate (delegate {
            NetActiveItemDic = new Dictionary<int, ActiveItem> ();
        });
    }

    /// <summary>
    /// 获得活动规则
    /// </summary>
    /// <returns>The rule.</returns>
    /// <param name="js">Js.</param>
    public string GetRule (JsonObject js)
    {
        // Builds one numbered line per key as parsed key, the separator, the value and a newline;
        // for example {"1":"a","2":"b"} gives "1、a\n2、b\n". Line order follows the order
        // JsonObject.ForEach yields keys.
        string rule = string.Empty;
        js.ForEach (delegate(string k, object v) {
            rule += k.TryParseInt () + "、" + js.GetString (k, string.Empty) + "\n";
        });
        return rule;
    }

    /// <summary>
    /// 强化道具的获得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetIconName (int id)
    {
        // Server-supplied names win over local item templates; if neither source knows the id the
        // result is an empty string.
        string name = string.Empty;
        if (Singleton<ActiveMgr>.Instance ().NetActiveItemDic != null &&
            Singleton<ActiveMgr>.Instance ().NetActiveItemDic.ContainsKey (id)) {
            name = Singleton<ActiveMgr>.Instance ().NetActiveItemDic [id].Name;
        } else if (ItemTemplateMgr.Dic.CheckID (id)) {
            name = ItemTemplateMgr.Dic [id].Name;
        }
        return name;
    }

    /// <summary>
    /// 判断物品是否存在
    /// </summary>
    /// <returns><c>true</c>, if item exit was checked, <c>false</c> otherwise.</returns>
    /// <param name="id">Identifier.</param>
    public bool CheckItemExit (int id)
    {
        // True when the id is known to either the local item templates or the server icon
        // dictionary; the parsers below use this to drop or blank rewards the client cannot show.
        bool ride = false;
        if (ItemTemplateMgr.Dic.CheckID (id) ||
            (Singleton<ActiveMgr>.Instance ().NetActiveItemDic != null && Singleton<ActiveMgr>.Instance ().NetActiveItemDic.ContainsKey (id))) {
            ride = true;
        }
        return ride;
    }

    /// <summary>
    /// 获取活动信息
    /// </summary>
    public void GetActiveInfo (int activeId, Action<JsonObject> action)//读活动数据
    {
        // Lazily creates the dictionary so the loop below can add to it even before any logout has
        // happened.
        if (NetActiveItemDic == null) {
            NetActiveItemDic = new Dictionary<int, ActiveItem> ();
        }
        var msgjo = new JsonObject ();
        msgjo ["uid"] = Singleton<GameMgr>.Instance ().Self.Uid;
        msgjo ["activityID"] = activeId;
        MonoSingleton<Net>.Instance ().Request (RequestPro.getActivityInfo, msgjo, delegate(JsonObject js) {
            NGUIDebug.Log ("活动 " + activeId + " 活动详情 " + js);
            Debug.Log ("活动 " + activeId + " 活动详情 " + js);

            // On success, every propIcons entry whose icon is non-empty is stored under its
            // template id, and then the caller gets the full data object.
            GetActiveInfoMes mes = new GetActiveInfoMes (js);
            if (mes.result == 0) {
                var jo = mes.json.GetJson ("propIcons");
                jo.ForEach (delegate(string k, object v) {
                    var item = ActiveItem.CreateItemFromJson (k.TryParseInt (), jo.GetJson (k));
                    if (!string.IsNullOrEmpty (item.NetIcon)) {
                        // Remove then Add makes the newest server entry replace an older one with
                        // the same id instead of throwing on a duplicate key.
                        if (NetActiveItemDic.ContainsKey (item.ItemTemplateId)) {
                            NetActiveItemDic.Remove (item.ItemTemplateId);
                        }
                        NetActiveItemDic.Add (item.ItemTemplateId, item);
                    }
                });
                action (mes.json);
            } else {
                Singleton<UIPopsMgr>.Instance ().CreateNormalPop (mes.message);
                // The caller is told about failure through a null argument after the popup, so
                // callbacks must handle null.
                action (null);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// 获取活动大厅列表
    /// </summary>
    public void GetActiveList (Action<List<ActiveInfo>> action = null)//读活动数据
    {             
        var msgjo = new JsonObject ();
        // The channel id from the SDK manager is sent so the server can return the list for this
        // channel.
        msgjo ["roleChannelID"] = MonoSingleton<SDKManager>.Instance ().ChannelID;//设置渠道号
        MonoSingleton<Net>.Instance ().Request (RequestPro.getOpenActivityList, msgjo, delegate(JsonObject js) {
            Debug.Log ("GetActiveList " + js);
            NGUIDebug.Log ("GetActiveList " + js);
            GetActiveListMes mes = new GetActiveListMes (js);
            if (mes.result == 0) {
                if (action != null) {
                    // The success branch runs the callback only when one was passed, because the
                    // parameter defaults to null.
                    action (ActiveInfo.CreateListFromJsonArray (mes.ja));
                }
            } else {
                Singleton<UIPopsMgr>.Instance ().CreateNormalPop (mes.message);
                // The failure branch also raises a UI notification with false, apart from the
                // optional null callback, so the activity view is signalled even when no callback
                // was given.
                Utils.Notify (UIGameMsgType.UINotify_OPen_Avtivity_View, false);
                if (action != null) {
                    action (null);
                }
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    public void GetActiveAward (int activeId, string interFace, JsonObject param, Action<JsonObject> action)
    {
        var msgjo = new JsonObject ();
        msgjo ["interFace"] = interFace;
        msgjo ["activityID"] = activeId;
        msgjo ["param"] = param;
        // The reply is wrapped in GetActiveAwardMes; on success the callback runs before the
        // refresh notification, so UI listening for the notification sees state the callback
        // already updated.
        MonoSingleton<Net>.Instance ().Request (RequestPro.gainActivityAward, msgjo, delegate(JsonObject js) {
            Debug.Log ("activeId " + msgjo + "GetActiveAward " + js);
            GetActiveAwardMes mes = new GetActiveAwardMes (js);
            if (mes.result == 0) {
                action (mes.json);
                Utils.Notify (UIGameMsgType.UINotify_Refresh_ActiveNew, null);
            } else {
                Singleton<UIPopsMgr>.Instance ().CreateNormalPop (mes.message);
                action (null);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Same request shape and flow as GetActiveAward, but sent as the egg-breaking request and
    /// parsed with GetActiveBreakEggMes.
    /// </summary>
    public void BreakEgg (int activeId, string interFace, JsonObject param, Action<JsonObject> action)
    {
        var msgjo = new JsonObject ();
        msgjo ["interFace"] = interFace;
        msgjo ["activityID"] = activeId;
        msgjo ["param"] = param;
        MonoSingleton<Net>.Instance ().Request (RequestPro.breakActiveEgg, msgjo, delegate(JsonObject js) {
            Debug.Log ("activeId " + msgjo + "GetActiveAward " + js);
            var mes = new GetActiveBreakEggMes (js);
            if (mes.result == 0) {
                action (mes.json);
                Utils.Notify (UIGameMsgType.UINotify_Refresh_ActiveNew, null);
            } else {
                Singleton<UIPopsMgr>.Instance ().CreateNormalPop (mes.message);
                action (null);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// 奖品兑换
    /// </summary>
    public void RequestExchange (string activityID, string interFace, string exchangeID, int exchangeNum, string phoneNum, Action<JsonObject> action)
    {
        var msg = new JsonObject ();
        msg ["activityID"] = activityID;
        msg ["interFace"] = interFace;
        var param = new JsonObject ();
        param ["uid"] = Singleton<GameMgr>.Instance ().Self.Uid;
        param ["exchangeId"] = exchangeID;
        param ["exchangeNum"] = exchangeNum;
        // The phone number is added only when it has visible characters; null, empty or whitespace
        // input leaves the field out entirely.
        if (!string.IsNullOrWhiteSpace (phoneNum)) {
            param ["phoneNumber"] = phoneNum;
        }
        msg ["param"] = param;
        MonoSingleton<Net>.Instance ().Request (RequestPro.requestExchange, msg, delegate(JsonObject js) {
            // A missing result reads as -1, which takes the same popup as the explicit -1 case.
            int result = js.GetInt ("result", -1);
            if (result == 0) {
                action (js.GetJson ("data"));
            } else {
                // Each known negative code maps to a fixed popup text and any other code falls to
                // the default; on this failure path the callback is not invoked at all, unlike the
                // other requests here.
                switch (result) {
                case -1:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("活动未开启");
                    break;
                case -6:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("参数错误");
                    break;
                case -7:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("用户错误");
                    break;
                case -5:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("兑换次数不足");
                    break;
                case -8:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("道具不足");
                    break;
                default:
                    Singleton<UIPopsMgr>.Instance ().CreateNormalPop ("其他异常");
                    break;
                }
            }
        }, true, true, string.Empty, null, 60f);
    }

    public void RollAward (int activityID, string interFace, JsonObject param, Action<JsonObject> action)
    {
        var msg = new JsonObject ();
        // The activity id is sent as a string here, while GetActiveAward and BreakEgg send it as
        // an int.
        msg ["activityID"] = activityID.ToString ();
        msg ["interFace"] = interFace;
        msg ["param"] = param;
        MonoSingleton<Net>.Instance ().Request (RequestPro.requestActiveRoll, msg, delegate(JsonObject js) {
            int result = js.GetInt ("result", -1);
            if (result == 0) {
                action (js.GetJson ("data"));
            } else {
                string message = string.Empty;
                // Codes -1, -5 and -3 get their own messages and the rest share the default. The
                // popup is shown before the null callback.
                switch (js.GetInt ("result", -1)) {
                case -1:
                    message = "活动过时";
                    break;
                case -5:
                    message = "抽奖次数不足";
                    break;
                case -3:
                    message = "道具不足";
                    break;
                default:
                    message = "其他异常";
                    break;
                }
                Singleton<UIPopsMgr>.Instance ().CreateNormalPop (message);
                action (null);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// One leaderboard row: rank is the server position and infos is the display column list built
    /// in ActiveInfo1022.CreateFromJsonObject.
    /// </summary>
    public class RankItem : IComparable<RankItem>
    {
        public int rank;
        public List<string> infos;

        public RankItem (int index, List<string> infos)
        {
            this.rank = index;
            this.infos = infos;
        }
        #region IComparable implementation

        /// <summary>
        /// Orders by rank ascending, so List.Sort puts rank 1 before rank 2; a row whose rank was
        /// missing (-1) sorts ahead of every real rank.
        /// </summary>
        public int CompareTo (RankItem y)
        {
            if (this.rank < y.rank) {
                return -1;
            } else if (this.rank == y.rank) {
                return 0;
            } else {
                return 1;
            }
        }
        #endregion
    }

    public void GetRankList (int activityID, Action<JsonArray> action)
    {
        var msg = new JsonObject ();
        msg ["activityID"] = activityID;
        // The callback receives the data array only when result is 0; any other result produces
        // neither a callback nor a popup.
        MonoSingleton<Net>.Instance ().Request (RequestPro.getActivityRankList, msg, delegate(JsonObject js) {
            int result = js.GetInt ("result", -1);
            if (result == 0) {
                action (js.GetArray ("data"));
            }
        }, true, true, string.Empty, null, 60f);
    }
}
public class AutoScrollData
{
    public string PName;
    public Item award;
}
public class ActiveItem
{
    public int ItemTemplateId;
    public string NetIcon;
    public string Name;

    /// <summary>
    /// The id is the key the caller parsed from the server JSON; a local template name takes
    /// priority over the JSON name, and a missing icon becomes an empty string, which GetActiveInfo
    /// then skips.
    /// </summary>
    public static ActiveItem CreateItemFromJson (int id, JsonObject msgjo)
    {
        ActiveItem item = new ActiveItem ();
        item.ItemTemplateId = id;
        if (ItemTemplateMgr.Dic.CheckID (id)) {
            item.Name = ItemTemplateMgr.Dic [id].Name;
        } else {
            item.Name = msgjo.GetString ("name", string.Empty);
        }
        item.NetIcon = msgjo.GetString ("icon", string.Empty);
        return item;
    }

    /// <summary>
    /// Name is left unset (null) here, unlike CreateItemFromJson.
    /// </summary>
    public static ActiveItem CreateItem1 (int id, string icon)
    {
        return new ActiveItem {
            ItemTemplateId = id,
            NetIcon = icon
        };
    }
}

public class ActiveInfo
{
    public string ActiveId;
    public string ActiveName;
    public bool New;

    public static ActiveInfo CreateFromJsonObject (JsonObject js)
    {
        return new ActiveInfo {
            ActiveId = js.GetString ("activityID", string.Empty),
            ActiveName = js.GetString ("name", string.Empty),
            New = js.GetInt ("remindStatus", -1) == 0 ? false : true
        };
    }

    public static List<ActiveInfo> CreateListFromJsonArray (JsonArray ja)
    {
        List<ActiveInfo> ret = new List<ActiveInfo> ();
        ja.ForEach (delegate(object item) {
            // Each array element is turned back into text and deserialized again to get a
            // JsonObject.
            var msgjo = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (item.ToString ());
            ret.Add (CreateFromJsonObject (msgjo));
        });
        return ret;
    }
}
// "1022";双旦活动
public class ActiveInfo1022
{
    public string StartTime { get; set; }
    public string StopTime{ get; set; }
    public string HeadTexPath;
    public string ActiveRule;
    public string CostIconName = string.Empty;

    public Item SelfAward;

    public int GoldPool { get; set; }

    public ulong GoldPoolTime { get; set; }

    public int SelfTopScore;

    public int SelfRank { get; set; }

    public List<Item> AwardShow;

    public List<ActiveMgr.RankItem> RankData;

    public List<AutoScrollData> LuckList;

    public int TodayBreakTimes;

    public int TodayMaxBreakTimes;

    public int OnceCostNum;

    public int HaveNum;

    /// <summary>
    /// Reads the 1022 activity payload. Personal stats come from selfRank, with -1 standing for any
    /// missing number. It also builds the award preview list, a scrolling list of lucky draws and
    /// leaderboard rows.
    /// </summary>
    public static ActiveInfo1022 CreateFromJsonObject (JsonObject js)
    {
        ActiveInfo1022 ret = new ActiveInfo1022 ();
        ret.HeadTexPath = js.GetString ("logoImage", string.Empty);
        // The rule text is built by GetRule from the desc object, so the rule lines follow its
        // numbered keys.
        ret.ActiveRule = Singleton<ActiveMgr>.Instance ().GetRule (js.GetJson ("desc"));
        ret.CostIconName = js.GetJson ("realCost").GetString ("icon", string.Empty);
        ret.StartTime = js.GetJson ("activityInfo").GetString ("startShowTime", string.Empty);
        ret.StopTime = js.GetJson ("activityInfo").GetString ("stopShowTime", string.Empty);
        ret.GoldPool = js.GetJson ("selfRank").GetInt ("totalAward", -1);
        // Integer division truncates, so remainTime 90500 becomes 90.
        ret.GoldPoolTime = js.GetULong ("remainTime", 0) / 1000;
        ret.SelfRank = js.GetJson ("selfRank").GetInt ("rank", -1);
        ret.HaveNum = js.GetJson ("selfRank").GetInt ("remainItems", -1);
        ret.SelfTopScore = js.GetJson ("selfRank").GetInt ("lotteryScore", -1);
        ret.SelfAward = Item.CreateItemFromJson (js.GetJson ("selfRank").GetJson ("rankAward"));
        ret.TodayBreakTimes = js.GetJson ("selfRank").GetInt ("lotteryNum", -1);
        ret.TodayMaxBreakTimes = js.GetJson ("selfRank").GetInt ("lotteryMaxNum", -1);
        Item cost = Item.CreateItemFromJson (js.GetJson ("realCost").GetJson ("cost"));
        // Only the quantity of the cost item is kept; its icon comes separately from realCost.icon
        // above.
        ret.OnceCostNum = cost.Num;
        var awardInfo = js.GetJson ("awardList");
        ret.AwardShow = new List<Item> ();
        // The keys of awardList are ignored; each value must be an object holding an award entry,
        // since the cast throws otherwise.
        awardInfo.ForEach (delegate(string k, object v) {
            var item = (JsonObject)v;
            ret.AwardShow.Add (Item.CreateItemFromJson (item.GetJson ("award")));
        });
        //跑马灯数据
        ret.LuckList = new List<AutoScrollData> ();
        var luckyList = js.GetArray ("rankList");
        // Goes over every index from 0 to Count - 1; an empty array adds nothing.
        for (int i = 0; i <= luckyList.Count - 1; i++) {
            var info = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (luckyList [i].ToString ());
            var award = Item.CreateItemFromJson (info.GetJson ("award"));
            // Entries whose award id is unknown to both item sources are skipped, so the scrolling
            // list only holds displayable rewards.
            if (!Singleton<ActiveMgr>.Instance ().CheckItemExit (award.ItemTemplateId)) {
                continue;
            }
            var data = new AutoScrollData ();
            data.PName = info.GetString ("nickName", string.Empty);
            // Only the template id and amount are copied into a new Item for display.
            data.award = new Item (award.ItemTemplateId, award.Num);
            ret.LuckList.Add (data);
        }
        //排行榜数据
        ret.RankData = new List<ActiveMgr.RankItem> ();
        var rankArr = js.GetArray ("rankArr");
        for (int i = 0; i <= rankArr.Count - 1; i++) {
            // Null slots in rankArr are skipped, so RankData can have fewer rows than the array.
            if (rankArr [i] == null) {
                continue;
            }
            var info = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (rankArr [i].ToString ());
            // Every row gets exactly seven columns: nickname, vip text, vip icon, lotteryTotalNum,
            // lotteryScore, award amount, award icon. Views index into this order, so it must not
            // change.
            List<string> rankItem = new List<string> ();
            rankItem.Add (info.GetString ("nickName", string.Empty));
            rankItem.Add (info.GetString ("vip", string.Empty));
            // A vip string that parses to, for example, 3 is passed to Utils.GetVipIcon to pick
            // the icon name.
            rankItem.Add (Utils.GetVipIcon (info.GetString ("vip", string.Empty).TryParseInt ()));
            rankItem.Add (info.GetString ("lotteryTotalNum", string.Empty));
            rankItem.Add (info.GetString ("lotteryScore", string.Empty));
            var award = Item.CreateItemFromJson (info.GetJson ("award"));
            // Unknown awards keep the seven-column shape by adding two empty strings for amount
            // and icon.
            if (!Singleton<ActiveMgr>.Instance ().CheckItemExit (award.ItemTemplateId)) {
                rankItem.Add (string.Empty);
                rankItem.Add (string.Empty);
            } else {
                // The amount is formatted with FormartGoldNum and prefixed with "x".
                rankItem.Add ("x" + award.Num.FormartGoldNum ());
                // The icon column uses only the local template icon; an item known only from the
                // server dictionary gets an empty icon here.
                if (ItemTemplateMgr.Dic.CheckID (award.ItemTemplateId)) {
                    rankItem.Add (ItemTemplateMgr.Dic [award.ItemTemplateId].Icon);
                } else {
                    rankItem.Add (string.Empty);
                }
            }
            // A row without a rank field gets -1, which RankItem.CompareTo places first when
            // sorted.
            ret.RankData.Add (new ActiveMgr.RankItem (info.GetInt ("rank", -1), rankItem));
        }
        return ret;
    }
}
//新需求1021登录活动
  public class ActiveInfo1021
{
    public string StartTime { get; set; }
    public string StopTime{ get; set; }
    public int LoginDay{ get; set; }

    public string HeadTexPath;
    public string ActiveRule;   
    public  Dictionary<int, ActiveInfoItem1021> Dic1021Info;

    /// <summary>
    /// Reads the 1021 login activity. loginDays comes from selfInfo, and one entry per giftBagInfo
    /// key gets its status from the matching key in selfInfo.currentAwardStatus.
    /// </summary>
    public static ActiveInfo1021 CreateFromJsonObject (JsonObject js)
    {
        ActiveInfo1021 ret = new ActiveInfo1021 ();
        ret.HeadTexPath = js.GetString ("logoImage", string.Empty);
        ret.ActiveRule = Singleton<ActiveMgr>.Instance ().GetRule (js.GetJson ("desc"));
        ret.StartTime = js.GetJson ("activityInfo").GetString ("startShowTime", string.Empty);
        ret.StopTime = js.GetJson ("activityInfo").GetString ("stopShowTime", string.Empty);
        ret.LoginDay=js.GetJson("selfInfo").GetInt("loginDays",-1);
        if (ret.Dic1021Info == null) {
            ret.Dic1021Info = new Dictionary<int, ActiveInfoItem1021> ();
        }
        JsonObject AwardInfo = js.GetJson ("giftBagInfo");
        JsonObject AwardStatusInfo = js.GetJson ("selfInfo").GetJson ("currentAwardStatus");
        AwardInfo.ForEach (delegate(string k, object v) {
            // A key with no status entry reads -1, and that value is cast straight to AwardStatus.
            var awarditem = ActiveInfoItem1021.CreateFromJsonObject (k.TryParseInt (), AwardInfo.GetJson (k), AwardStatusInfo.GetInt (k, -1));
            
            // When two keys parse to the same int, the first one seen is kept and later ones are
            // dropped, unlike GetActiveInfo, where the newest entry wins.
            if (!ret.Dic1021Info.ContainsKey (k.TryParseInt ())) {
                ret.Dic1021Info.Add (k.TryParseInt (), awarditem);
            }
        });
        return ret;
    }
}

public class ActiveInfoItem1021
{
    public string HeadTexPath;
    public string ActiveRule;
    public int Id;

    public int Day{ get; set; }

    public List<Item> Awards{ get; set; }
    public AwardStatus Status{ get; set; }

    /// <summary>
    /// Day is read from the condition field, and Awards from the award object through
    /// Item.CreateItemListFromJson.
    /// </summary>
    public static ActiveInfoItem1021 CreateFromJsonObject (int id, JsonObject Infojs,int  status)
    {
        return new ActiveInfoItem1021 {
            Day = Infojs.GetInt ("condition", -1),
            Awards=Item.CreateItemListFromJson(Infojs.GetJson("award")),
            Id = id,
            Status = (AwardStatus)status
        };
    }
}

//新需求1004充值活动
public class ActiveInfo1004
{
    public string StartTime { get; set; }
    public string StopTime{ get; set; }
    public int ChargeMoney{ get; set; }
    public string HeadTexPath;
    public string ActiveRule;    
    public  Dictionary<int, ActiveInfoItem1004> Dic1004Info;

    /// <summary>
    /// Reads the 1004 recharge activity. totalAsume becomes ChargeMoney (-1 when missing), and each
    /// sortedAwardInfo element becomes an entry keyed by its own id field.
    /// </summary>
    public static ActiveInfo1004 CreateFromJsonObject (JsonObject js)
    {
        ActiveInfo1004 ret = new ActiveInfo1004 ();
        ret.HeadTexPath = js.GetString ("logoImage", string.Empty);
        ret.ActiveRule = Singleton<ActiveMgr>.Instance ().GetRule (js.GetJson ("desc"));
        ret.StartTime = js.GetJson ("activityInfo").GetString ("startShowTime", string.Empty);
        ret.StopTime = js.GetJson ("activityInfo").GetString ("stopShowTime", string.Empty);
        ret.ChargeMoney = js.GetInt ("totalAsume", -1);
        if (ret.Dic1004Info == null) {
            ret.Dic1004Info = new Dictionary<int, ActiveInfoItem1004> ();
        }
        var awardList = js.GetArray ("sortedAwardInfo");
        var AwardStatusInfo = js.GetJson ("awardStatus");
        awardList.ForEach (delegate(object item) {
            // Like the other array parsers, each element is turned into text and deserialized
            // again.
            var infojo = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (item.ToString ());
            int id=infojo.GetInt ("id", -1);
            // The status is looked up by the id as text, so an entry with id 5 reads
            // awardStatus["5"]; a missing status gives -1.
            var awarditem = ActiveInfoItem1004.CreateFromJsonObject (id, infojo, AwardStatusInfo.GetInt (id.ToString(), -1));
            // Duplicate ids keep the first entry only, and a missing id field makes the key -1.
            if (!ret.Dic1004Info.ContainsKey (id)) {
                ret.Dic1004Info.Add (id, awarditem);
            }
        });
        return ret;
    }
}

public class ActiveInfoItem1004
{
    public int Id;

    public string GiveMoney{ get; set; }

    public string ChargeMoney{ get; set; }

    public List<Item> Awards{ get; set; }

    public AwardStatus Status{ get; set; }

    /// <summary>
    /// ChargeMoney is filled from the title field and GiveMoney from rebateDesc, both as display
    /// strings, while the integer status is cast to AwardStatus.
    /// </summary>
    public static ActiveInfoItem1004 CreateFromJsonObject (int id, JsonObject Infojs, int  status)
    {
        return new ActiveInfoItem1004 {
            GiveMoney = Infojs.GetString ("rebateDesc", string.Empty),
            ChargeMoney=Infojs.GetString ("title", string.Empty),
            Awards = Item.CreateItemListFromJson (Infojs.GetJson ("award")),
            Id = id,
            Status = (AwardStatus)status
        };
    }
}
