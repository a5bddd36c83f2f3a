/*
 * Holds the models for an item-exchange activity and builds them from server JSON. CreateFromJson
 * reads the player's materials and three keyed maps. The maps are per-item exchange counts,
 * per-item limits and the exchange offers themselves, each of which is parsed by
 * ExchangeAwardItem. ExchangeAwardItem turns its own "exchangeNumLimit" keys into VIP ranges
 * mapped to limits. The exchange history is read from an array through ExchangeRecord.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class ActiveInfo1027
{
    public string logoImage;               //宣传页
    public string desc;                      // 活动描述
    public string activeTime;                 //活动时间
    public int isNewAct;                        //是否是新活动
    public int activityID;               //活动ID
    public int level;                    //玩家等级
    public int vip;                     //玩家vip
    public List<Item> materialInfo;        //玩家拥有的材料
    public Dictionary<string, int> exchangeNum;      //玩家兑换某物品的次数
    public Dictionary<string, int> exchangeNumLimit;  //兑换某物品的次数上限
    public Dictionary<string, ActiveInfo1027.ExchangeAwardItem> awardList;  //物品Id : 兑换物品项目
    public List<ExchangeRecord> exchangeRecord;       //兑换记录信息，按兑换时间先后排序，只需要展示前10条
    public int remindStaus;                             //提示装备 0 表示关,1表示开

    public static ActiveInfo1027 CreateFromJson(JsonObject js)
    {
        ActiveInfo1027 info = new ActiveInfo1027();
        info.logoImage = Utils.GetString(js, "logoImage", string.Empty);
        info.desc = Singleton<ActiveMgr>.Instance().GetRule(Utils.GetJson(js, "desc"));
        info.activeTime = Utils.GetString(js, "activeTime", string.Empty);
        info.activityID = Utils.GetInt(js, "activityID", -1);
        info.isNewAct = Utils.GetInt(js, "isNewAct", -1);
        info.level = Utils.GetInt(js, "level", -1);
        // The VIP level is stored under "vip_level", not "vip".
        info.vip = Utils.GetInt(js, "vip_level", -1);
        info.materialInfo = Item.CreateItemListFromJson(Utils.GetJson(js, "materialInfo"), true);

        var exchangeNum = new Dictionary<string, int> ();
        JsonObject ExchangeNumJS = Utils.GetJson(js, "exchangeNum");
        // Counts are keyed by the same item-id strings as awardList. Each value is read again
        // through GetInt on the object, with -1 as the default, and v is not used.
        Utils.ForEach(ExchangeNumJS, (k, v) =>
        {
            exchangeNum.Add(k, Utils.GetInt(ExchangeNumJS, k, -1));
        });
        info.exchangeNum = exchangeNum;

        var exchangeNumLimit = new Dictionary<string, int> ();
        JsonObject exchangeNumLimitJS = Utils.GetJson(js, "exchangeNumLimit");
        Utils.ForEach(exchangeNumLimitJS, (k, v) =>
        {
            // This map is built the same way as exchangeNum, so a count and its limit can be
            // matched by the same key.
            exchangeNumLimit.Add(k, Utils.GetInt(exchangeNumLimitJS, k, -1));
        });
        info.exchangeNumLimit = exchangeNumLimit;
        // The JSON key is "remindStatus", but it is stored in remindStaus.
        info.remindStaus = Utils.GetInt(js, "remindStatus", -1);
        var awardList = new Dictionary<string, ActiveInfo1027.ExchangeAwardItem>();
        JsonObject awardListJS = Utils.GetJson(js, "awardList");
        Utils.ForEach(awardListJS, (k, v) =>
        {
            // Each offer is built from its own sub-object, and the key (the item id) becomes the
            // dictionary key.
            awardList.Add(k, ActiveInfo1027.ExchangeAwardItem.CreateFromJson(Utils.GetJson(awardListJS, k)));
        });
        info.awardList = awardList;

        // "exchangeRecord" must be present, because CreateListFromJson does not check for null.
        info.exchangeRecord = ActiveInfo1027.ExchangeRecord.CreateListFromJson(Utils.GetArray(js, "exchangeRecord"));

        return info;
    }

    public class ExchangeAwardItem
    {
        public Item award;                  //奖励
        public Item condition;             //兑换条件
        /// <summary>
        /// This dictionary is separate from the top-level exchangeNumLimit. It maps VIP ranges to
        /// limits instead of item ids to limits.
        /// </summary>
        public Dictionary<VipRange, int> exchangeNumLimit;//key:       //兑换上限VIP限制区间
        //     "2.5" 表示兑换上限最低VIP为2.5级，
        //     "2.5-6.8"表示兑换上限最低VIP为2.5,最大VIP等级为6.8，
        public string awardIcon;               //奖励物品的图片路径
        public string conditionIcon;        //兑换条件对应的图片路径
        public string desc;                 //兑换的描述，作为tips悬浮框文本使用
        public int startTime;               //兑换区间开始时间
        public int EndTime;                 //兑换区间结束时间
        public int isSent;                  //该兑换项目是否跑马灯公告(0:表示否，1表示是)
        /// <summary>
        /// VipRange does not override Equals or GetHashCode. Dictionary lookups with a newly built
        /// range therefore never match, so callers must enumerate the entries and compare min and
        /// max.
        /// </summary>
        public class VipRange
        {
            public int min;
            public int max;
        }

        public static ExchangeAwardItem CreateFromJson(JsonObject js)
        {
            var info = new ExchangeAwardItem();
            info.award = Item.CreateItemFromJson(Utils.GetJson(js, "award"), true);
            info.condition = Item.CreateItemFromJson(Utils.GetJson(js, "condition"), true);
            var exchangeNumLimit = new Dictionary<VipRange, int>();
            JsonObject exchangeNumLimitJS = Utils.GetJson(js, "exchangeNumLimit");
            Utils.ForEach(exchangeNumLimitJS, (k, v) =>
            {
                // For example, "3-6" splits into min 3 and max 6, while "3" has no dash and gives
                // min 3 with max int.MaxValue, meaning no upper bound.
                var arr = k.Split('-');
                VipRange range = new VipRange()
                {
                    min = Utils.TryParseInt(arr[0]),
                    max = arr.Length > 1 ? Utils.TryParseInt(arr[1]) : int.MaxValue
                };

                // Two keys that produce equal ranges are still different objects, so both are
                // added.
                exchangeNumLimit.Add(range, Utils.GetInt(exchangeNumLimitJS, k, -1));
            });
            info.exchangeNumLimit = exchangeNumLimit;
            info.awardIcon = Utils.GetString(js, "awardIcon", string.Empty);
            info.conditionIcon = Utils.GetString(js, "conditionIcon", string.Empty);
            info.desc = Utils.GetString(js, "description", string.Empty);
            // startTime and EndTime are kept as ints with a -1 default; nothing here checks them
            // against the current time.
            info.startTime = Utils.GetInt(js, "startTime", -1);
            info.EndTime = Utils.GetInt(js, "endTime", -1);
            info.isSent = Utils.GetInt(js, "isSent", -1);
            return info;
        }
    }

    public class ExchangeRecord
    {
        public string time;         //兑换时间
        public int uid;             //兑换玩家uid
        public string nickName;     //兑换玩家昵称
        public Item cost;          //消耗
        public Item award;         //该次兑换获得

        public static ExchangeRecord CreateFromJson(JsonObject js)
        {
            return new ExchangeRecord()
            {
                time = Utils.GetString(js, "time", string.Empty),
                uid = Utils.GetInt(js, "uid", -1),
                nickName = Utils.GetString(js, "nickName", string.Empty),
                cost = Item.CreateItemFromJson(Utils.GetJson(js, "cost"), true),
                award = Item.CreateItemFromJson(Utils.GetJson(js, "award"), true)
            };
        }

        /// <summary>
        /// js must be non-null; records keep the array's order, which the field comment says is
        /// sorted by exchange time.
        /// </summary>
        public static List<ExchangeRecord> CreateListFromJson(JsonArray js)
        {
            var records = new List<ExchangeRecord>();
            js.ForEach(item =>
            {
                JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                records.Add(CreateFromJson(jo));
            });
            return records;
        }
    }
}
