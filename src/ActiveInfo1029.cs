/*
 * Holds the models for a ranking activity and builds them from server JSON. CreateFromJsonObject
 * returns null for a null object. It fills the rank list from "rankList" and the player's own
 * standing from "selfRankInfo". Those builders return null when their input is missing, so
 * rankList and selfRankInfo can both be null. CreatActiveMgrRankItemFromList turns parsed rows
 * into ActiveMgr.RankItem entries, each with the rank and five display strings.
 */
using System.Collections.Generic;
using SimpleJson;

public class ActiveInfo1029
{
    public string logoImage;    //活动logoUrl
    public string activeTime;    //活动结束时间
    public string desc;
    public List<RankListItem > rankList;
    public SelfRankInfo selfRankInfo;

    public static ActiveInfo1029 CreateFromJsonObject(JsonObject js)
    {
        // A null object gives null instead of an empty model, so callers must check for it.
        if (js == null) return null;
        return new ActiveInfo1029()
        {
            logoImage = Utils.GetString(js, "logoImage", string.Empty),
            activeTime = Utils.GetString(js, "activeTime", string.Empty),
            desc = Singleton<ActiveMgr>.Instance().GetRule(Utils.GetJson(js, "desc")),
            rankList = RankListItem.CreateListFromJson(Utils.GetArray(js, "rankList")),
            selfRankInfo = SelfRankInfo.CreateFromJson(Utils.GetJson(js, "selfRankInfo"))
        };
    }

    /// <summary>
    /// 玩家个人排名信息
    /// </summary>
    public class SelfRankInfo
    {
        public bool isGainAwardPeriod;  //true表示领奖阶段
        public bool gainAwardValid;     //true表示可领奖,false表示已领奖
        public int selfRank;           //个人排名，-1表示未上榜
        public int dailyScore;          //今日积分
        public int totalScore;          //累积积分

        public static SelfRankInfo CreateFromJson(JsonObject js)
        {
            // The object is logged before the null check, so a missing "selfRankInfo" is logged as
            // well.
            UnityEngine.Debug.Log(js);
            if (js == null) return null;
            return new SelfRankInfo()
            {
                isGainAwardPeriod = Utils.GetBool(js, "isGainAwardPeriod", false),
                gainAwardValid = Utils.GetBool(js, "gainAwardValid", false),
                selfRank = Utils.GetInt(js, "selfRank", -1),
                dailyScore = Utils.GetInt(js, "dailyEle", -1),
                totalScore = Utils.GetInt(js, "totalEle", -1)
            };
        }
    }

    /// <summary>
    /// 排名item
    /// </summary>
    public class RankListItem
    {
        public int rank;            //排名
        public int vip;             //vip等级
        public string nickName;     //昵称
        public int faceID;          //头像
        public string groundID;     //战区ID
        public int dailyScore;      //今日积分
        public int totalScore;      //累积积分
        public Item award;      //奖励

        public static RankListItem CreateFromJson(JsonObject jo)
        {
            if (jo == null)
                return null;
            return new RankListItem()
            {
                rank = Utils.GetInt(jo, "rank", -1),
                vip = Utils.GetInt(jo, "vip_level", -1),
                nickName = Utils.GetString(jo, "nickName", string.Empty),
                faceID = Utils.GetInt(jo, "faceID", -1),
                groundID = Utils.GetString(jo, "groundID", string.Empty),
                dailyScore = Utils.GetInt(jo, "dailyEle", -1),
                totalScore = Utils.GetInt(jo, "totalEle", -1),
                award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"), true)
            };
        }

        public static List<RankListItem> CreateListFromJson(JsonArray jo)
        {
            // A missing array gives null, not an empty list.
            if (jo == null)
                return null;
            var list = new List<RankListItem> ();
            jo.ForEach(item =>
            {
                JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                list.Add(CreateFromJson(js));
            });
            return list;
        }

        /// <summary>
        /// ranklistitem, and each row's nickName, groundID and award, must be non-null, because all
        /// of them are dereferenced. Each row becomes five strings in this order: name, zone, daily
        /// score, total score and award text.
        /// </summary>
        public static List<ActiveMgr.RankItem> CreatActiveMgrRankItemFromList(List<RankListItem> ranklistitem)
        {
            List<ActiveMgr.RankItem> Items = new List<ActiveMgr.RankItem>();
            foreach (RankListItem aItem in ranklistitem)
            {
                List<string> _itemContext = new List<string>();
                _itemContext.Add(aItem.nickName.ToString());
                _itemContext.Add(aItem.groundID.ToString());
                _itemContext.Add(aItem.dailyScore.ToString());
                _itemContext.Add(aItem.totalScore.ToString());
                // The award text is the icon name, a "*", and then the count as formatted by
                // FormartGoldNum.
                _itemContext.Add(Singleton<ActiveMgr>.Instance().GetIconName(aItem.award.ItemTemplateId) + "*" + Utils.FormartGoldNum(aItem.award.Num));
                // The rank is passed as a separate argument, not as one of the strings.
                Items.Add(new ActiveMgr.RankItem(aItem.rank, _itemContext));
            }
            return Items;
        }
    }
}
