/*
 * Holds the models for a boss activity and builds them from server JSON. CreateFromJson reads
 * "desc" twice. ActiveMgr.GetRule turns it into the rule text, and each of its values is also
 * collected into descList. The normal awards are item objects stored as the values of an object,
 * and the special awards and cost go through Item.CreateItemListFromJson. AwardRoll parses one
 * roll result from two arrays, and RankListItem parses the rank rows.
 */
using System.Collections.Generic;
using SimpleJson;


public class ActiveInfo1036
{
    public string logoImage;                    //Logo
    public string desc;                         //规则
    public int bossImageId;                     //当前boss形象Id
    public int lunCount;                        //已经治疗boss多少轮
    public List<string> descList;               //规则描述列表
    public string activityTime;                 //活动开启结束时间
    public int isNewAct;                        //是否是新活动
    public List<Item> itemsNormal;               //普通奖励列表
    public List<Item> itemsSpec;                 //特殊奖励列表
    public List<Item> cost;                      //单次消耗

    public List<RankListItem > rankList;                     //排行榜

    public static ActiveInfo1036 CreateFromJson(JsonObject js)
    {
        ActiveInfo1036 info = new ActiveInfo1036();
        info.logoImage = Utils.GetString(js, "logoImage", string.Empty);
        info.desc = Singleton<ActiveMgr>.Instance().GetRule(Utils.GetJson(js, "desc"));
        info.bossImageId = Utils.GetInt(js, "bossImageId", -1);
        // lunCount, the number of rounds, is read from the "boomBossCount" key.
        info.lunCount = Utils.GetInt(js, "boomBossCount", -1);

        //描述
        List<string> descList = new List<string>();
        // The values are added in the object's enumeration order, and the keys are thrown away.
        // "desc" is fetched again in each iteration.
        Utils.ForEach(Utils.GetJson(js, "desc"), (k, v) => {
            descList.Add(Utils.GetString(Utils.GetJson(js, "desc"), k, string.Empty));
        });
        info.descList = descList;

        info.activityTime = Utils.GetString(js, "activityTime", string.Empty);
        info.isNewAct = Utils.GetInt(js, "isNewAct", -1);

        //物品列表
        info.itemsNormal = CreateListFromIntItem(Utils.GetJson(js,"normalAwardList"));
        info.itemsSpec = Item.CreateItemListFromJson(Utils.GetJson(js,"spcAwards"), true);
        info.cost = Item.CreateItemListFromJson(Utils.GetJson(js, "cost"), true);
        //排行榜
        info.rankList = ActiveInfo1036.RankListItem.CreateListFromJson(Utils.GetArray(js, "rankList"));

        return info;
    }

    /// <summary>
    /// Each value is parsed as a single Item, and keys are not kept. For example,
    /// {"1":{...},"2":{...}} gives two items.
    /// </summary>
    private static List<Item> CreateListFromIntItem(JsonObject js)
    {
        var normalItems = new List<Item> ();
        Utils.ForEach(js,(k,v)=>{
            var inFo = Item.CreateItemFromJson(Utils.GetJson(js, k), true);
            normalItems.Add(inFo);
        });

        return normalItems;
    }

    public class AwardRoll
    {
        public int uid;             //拉杆玩家uid
        public List<Item > itemsNormal;//普通物品
        public List<Item > itemSpec;   //特殊物品

        public static AwardRoll CreateFromJson(JsonObject js)
        {
            if (js == null) return null;
            return new AwardRoll()
            {
                uid = Utils.GetInt(js, "uid", -1),
                itemsNormal = CreateListFromArray(Utils.GetArray(js, "normalAwardsObj")),
                itemSpec = CreateListFromArray(Utils.GetArray(js, "spcAwardsObj")),
            };
        }

        public static List<Item> CreateListFromArray(JsonArray ja)
        {
            var items = new List<Item>();
            // A missing array gives an empty list. RankListItem.CreateListFromJson instead returns
            // null in that case.
            if (ja == null) return items;
            ja.ForEach(item =>
            {
                JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                // Each array element is already an item object, so it is parsed directly into an
                // Item.
                items.Add(Item.CreateItemFromJson(js, true));
            });
            return items;
        }
    }

    public class RankListItem
    {
        public string nickName;     //玩家昵称
        public string awardName;    //奖励物品名称
        public int count;           //物品数量

        public static RankListItem CreateFromJson(JsonObject js)
        {
            if (js == null) return null;
            return new RankListItem()
            {
               nickName = Utils.GetString(js,"nickName",string.Empty),
               awardName = Utils.GetString(js, "awardName", string.Empty),
               count = Utils.GetInt(js,"count",-1) 
            };
        }

        public static List<RankListItem > CreateListFromJson(JsonArray ja)
        {
            // A missing "rankList" gives null, so rankList can be null after CreateFromJson.
            if (ja == null) return null;
            var items = new List<RankListItem> ();
            ja.ForEach(item =>
            {
                JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                items.Add(CreateFromJson(js));
            });
            return items;
        }
    }
}
