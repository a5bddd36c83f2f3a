/*
 * Holds the models for a dice-board activity and builds them from server JSON.
 * CreateFromJsonObject fills the activity state. It reads the task list, the board squares from
 * the "awardList" object keyed by step number, the lucky list, the current position and the
 * counters. The nested types parse other replies: a single roll (RollInfo), opening a treasure
 * (OpenTreasureReturnInfo) and rank rows (RankInfo). Each array helper turns every element back
 * into text and deserializes it as a JsonObject before passing it to that type's single-object
 * parser.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class ActiveInfo1023
{
    public string logoImage;//活动logoUrl
    public string desc; //活动描述
    public string activeTime;//活动起止时间
    public List<TaskInfo> taskInfos;//任务相关(不包含子任务)
    public Dictionary<string, StepInfo> stepInfos;//key为步数
    public int currentPos;//当前位置在地图上的位置
    public List<LuckListItem> luckList;//幸运榜前50名
    public List<Item> remainCost;//消耗剩余[1,剩余钻石数]
    public Item cost;//消耗[1,钻石数]
    public int freeLotteryNum;//剩余免费次数
    public int treasureNum;//剩余宝箱次数
    public int selfRank;//个人排名，排名在前50名则有排名，否则返回-1
    public int selfScore;//个人积分
    public int isNewAct;//是否是新活动
    /// <summary>
    /// Kind of board square. A square is either an interaction square (Func) or a square that gives
    /// an item (Award).
    /// </summary>
    public enum StepType
    {
        Func,
        Award
    }
    /// <summary>
    /// 步数 
    /// </summary>
    public class StepInfo
    {
        /// <summary>
        /// These strings are the JSON keys that mark a square's kind and the "func" values that map
        /// to funcType codes.
        /// </summary>
        private const string Func = "functionTable";
        private const string Award = "award";
        private const string Start = "startPoint";
        private const string Move = "move";
        private const string Free = "free";
        private const string Jump = "jump";
        private const string End = "endPoint";

        public StepType type;//functionTable award
        public int funcType;//0 startPoint 1 move 2 jump 3 free 4 endPoint
        public int value;//打骰子的点数 7,6 或10,8 或12 或11
        public Item item;//奖励物品
        
        public static StepInfo CreateFromJsonObject(JsonObject jo)
        {
            StepInfo stepInfo = new StepInfo();

            // The functionTable key is checked first, so a square with both keys is treated as
            // Func. A square with neither key keeps the defaults: type Func (the enum's first
            // member), funcType 0, value 0 and item null. This makes it look the same as a start
            // point.
            if (jo.ContainsKey(Func))
            {
                stepInfo.type = StepType.Func;
                string f = Utils.GetString(Utils.GetJson(jo, Func), "func", string.Empty);
                // value is read whatever the func string is, with -1 as the default when the
                // sub-object has no "value".
                stepInfo.value = Utils.GetInt(Utils.GetJson(jo, Func), "value", -1);
                // An unrecognised func string matches no case, so funcType stays 0, the same code
                // as startPoint.
                switch (f)
                {
                    case Start: stepInfo.funcType = 0; break;
                    case Move: stepInfo.funcType = 1; break;
                    case Jump: stepInfo.funcType = 2; break;
                    case Free: stepInfo.funcType = 3; break; 
                    case End: stepInfo.funcType = 4; break;
                }               
            }
            else if (jo.ContainsKey(Award))
            {
                stepInfo.type = StepType.Award;
                // item is set only for award squares; for Func squares it stays null.
                stepInfo.item = Item.CreateItemFromJson(Utils.GetJson(jo, Award), true);
            }
            return stepInfo;
        }
        /// <summary>
        /// ja is used without a null check, so the caller must pass an existing array.
        /// </summary>
        public static List<StepInfo> CreateListFormJsonObject(JsonArray ja)
        {
            var stepInfoList = new List<StepInfo>();
            ja.ForEach(item =>
            {
                // Each element is written out with ToString and parsed back into a JsonObject, so
                // that CreateFromJsonObject receives an object type.
                JsonObject job = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                stepInfoList.Add(StepInfo.CreateFromJsonObject(job));
            });
            return stepInfoList;
        }
    }
    /// <summary>
    /// 任务
    /// </summary>
    public class TaskInfo
    {
        public string name;     //任务名
        public int progress;    //任务进度
        public int condition;   //任务条件
        public string desc;     //任务描述
        
        public static TaskInfo CreateFromJsonObject(JsonObject jo)
        {
            // Missing fields fall back to string.Empty or -1. Progress and condition are kept as
            // separate ints, so a task counts as done when progress reaches condition.
            return new TaskInfo() { name = Utils.GetString(jo, "name", string.Empty), progress = Utils.GetInt(jo, "progress", -1), condition = Utils.GetInt(jo, "condition", -1), desc=Utils.GetString(jo,"desc",string.Empty)};
        }

        /// <summary>
        /// Same round-trip pattern as StepInfo's list builder, and ja must likewise be non-null.
        /// </summary>
        public static List<TaskInfo> CreateListFormJsonObject(JsonArray ja)
        {
            var taskInfoList = new List<TaskInfo>();
            ja.ForEach(item =>
            {
                JsonObject job = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                taskInfoList.Add(TaskInfo.CreateFromJsonObject(job));
            });
            return taskInfoList;
        }
    }
    /// <summary>
    /// 掷骰子后返回
    /// </summary>
    public class RollInfo
    {
        public string uid;  //掷骰子的玩家uid
        public List<Item > awards;  //获得奖励列表
        public string functionTable;   //交互关键字
        public List<Item> reminCost; //剩余消费，针对钻石
        public int treasureNum;     //剩余宝箱数
        public int lastPos;         //上一次位置
        public List<int> middlePos; //中间的位置（比如掷出了三个点，则包含中间两步的位置）
        public int currentPos;      //当前位置
        public int currentLuckyValue; //当前幸运值
        public int luckValue;       //增加的幸运值

        public static RollInfo CreateFromJson(JsonObject js)
        {
            RollInfo info = new RollInfo();
            info.uid = Utils.GetString(js, "uid", string.Empty);
            info.awards = Item.CreateItemListFromJson(Utils.GetJson(js, "award"), true);
            info.functionTable = Utils.GetString(js, "functionTable", string.Empty);
            info.reminCost = Item.CreateItemListFromJson(Utils.GetJson(js,"remainCost"), true);
            info.treasureNum = Utils.GetInt(js, "treasureNum", -1);
            info.lastPos = Utils.GetInt(js, "lastPosition", -1);
            var middleList = new List<int>();
            // When "middlePosition" is missing, middlePos stays an empty list rather than null.
            JsonArray ja = Utils.GetArray(js, "middlePosition");
            if (ja != null)
            {
                ja.ForEach(item =>
                {
                    // For example, with lastPosition 4 and a roll of 3, the list holds 5 and 6 and
                    // currentPosition is 7, as the field comments describe.
                    middleList.Add(Utils.TryParseInt(item));
                });
            }
            info.middlePos = middleList;
            info.currentPos = Utils.GetInt(js, "currentPosition", -1);
            info.currentLuckyValue = Utils.GetInt(js, "currentLuckyValue", -1);
            // currentLuckyValue is the running total and luckyValue is the amount this roll added;
            // both default to -1.
            info.luckValue = Utils.GetInt(js, "luckyValue", -1);
            return info;
        }
    }

    /// <summary>
    /// 开宝箱返回
    /// </summary>
    public class OpenTreasureReturnInfo
    {
        public int treasureNum;     //宝箱剩余数
        public List<Item > remainCost;    //剩余额度
        public List<Item > awards;        //奖励物品

        public static OpenTreasureReturnInfo CreateFromJson(JsonObject js)
        {
            // The awards come from "treasureAwards", not "award" as in RollInfo.
            return new OpenTreasureReturnInfo()
            {
                treasureNum = Utils.GetInt(js, "treasureNum", -1),
                remainCost = Item.CreateItemListFromJson(Utils.GetJson(js,"remainCost"), true),
                awards = Item.CreateItemListFromJson(Utils.GetJson(js,"treasureAwards"), true)
            };
        }
    }

    /// <summary>
    /// 幸运排行榜
    /// </summary>
    public class RankInfo
    {
        public string uid;              //玩家uid
        public string nickName;         //玩家昵称
        public int vip;                 //玩家vip
        public int level;               //玩家等级
        /// <summary>
        /// A lotteryNum of 0 means the player has reached the limit, as the field comment says. A
        /// value of -1 comes only from the default when the key is missing.
        /// </summary>
        public int lotteryNum;          //玩家掷骰子次数，0表示已超限
        public int lotteryTotalNum;     //玩家掷骰子总次数
        public int luckyValue;          //玩家幸运值
        public string joinTime;         //玩家参加活动时间
        public string title;            //称号
        public List<Item > awards;        //奖励
        public int rank;                //排名
        public List<Item > specRankAward; //特别奖励(对于排名前三的玩家有)

        public static RankInfo CreateFromJson(JsonObject js)
        {
            // Both award lists go through CreateItemListFromJson. specRankAward is read for every
            // row, although only the top three are described as having one.
            return new RankInfo()
            {
                uid = Utils.GetString(js, "uid", string.Empty),
                nickName = Utils.GetString(js, "nickName", string.Empty),
                vip = Utils.GetInt(js, "vip", -1),
                level = Utils.GetInt(js, "level", -1),
                lotteryNum = Utils.GetInt(js, "lotteryNum", -1),
                lotteryTotalNum = Utils.GetInt(js, "lotteryTotalNum", -1),
                luckyValue = Utils.GetInt(js, "luckyValue", -1),
                joinTime = Utils.GetString(js, "joinTime", string.Empty),
                title = Utils.GetString(js, "title",string.Empty),
                awards = Item.CreateItemListFromJson(Utils.GetJson(js, "award"), true),
                rank = Utils.GetInt(js, "rank", -1),
                specRankAward = Item.CreateItemListFromJson(Utils.GetJson(js, "specialRankAward"), true)
            };
        }

        /// <summary>
        /// ja must be non-null; rows keep the array's order and are not sorted by rank.
        /// </summary>
        public static List<RankInfo> CreateListFromJson(JsonArray ja)
        {
            var infos = new List<RankInfo>();
            ja.ForEach(item =>
            {
                JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                infos.Add(RankInfo.CreateFromJson(js));
            });
            return infos;
        }
    }

    /// <summary>
    /// 幸运榜单项
    /// </summary>
    public class LuckListItem
    {
        public string uid;              //玩家uid
        public string nickName;         //玩家昵称
        /// <summary>
        /// A lucky-list entry has one Item, while RankInfo has a list of awards.
        /// </summary>
        public Item award;          //奖励
        public int entityValue;         //幸运值
        public string joinTime;         //加入时间

        public static LuckListItem CreateFromJson(JsonObject js)
        {
            return new LuckListItem()
            {
                uid = Utils.GetString(js, "uid", string.Empty),
                nickName = Utils.GetString(js, "nickName", string.Empty),
                award = Item.CreateItemFromJson(Utils.GetJson(js, "award"), true),
                entityValue = Utils.GetInt(js, "entityValue", -1),
                joinTime = Utils.GetString(js, "joinTime", string.Empty)
            };
        }

        /// <summary>
        /// ja must be non-null; the same round-trip applies to each element.
        /// </summary>
        public static List<LuckListItem> CreateListFromJA(JsonArray ja)
        {
            var list = new List<LuckListItem>();
            ja.ForEach(item =>
            {
                JsonObject js = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                list.Add(CreateFromJson(js));
            });
            return list;
        }
    }

    public static ActiveInfo1023 CreateFromJsonObject(JsonObject Info)
    {
        ActiveInfo1023 _activeInfo1023 = new ActiveInfo1023();
        _activeInfo1023.logoImage  = Utils.GetString(Info,"logoImage", string.Empty);
        _activeInfo1023.desc = Singleton<ActiveMgr>.Instance().GetRule(Utils.GetJson(Info, "desc"));
        _activeInfo1023.activeTime =  Utils.GetString(Info, "activeTime", string.Empty);
        // The task array is passed straight to the list builder, which does not check for null, so
        // "taskList" must be present.
        _activeInfo1023.taskInfos = ActiveInfo1023.TaskInfo.CreateListFormJsonObject(Utils.GetArray(Info, "taskList"));

        var dicStepInfo = new Dictionary<string, ActiveInfo1023.StepInfo>();
        JsonObject StepInfo = Utils.GetJson(Info, "awardList");
        // Keys are kept as strings such as "1" or "12". The loop reads the sub-object again by key
        // instead of using v.
        Utils.ForEach(StepInfo, (k, v) =>
        {
            dicStepInfo.Add(k, ActiveInfo1023.StepInfo.CreateFromJsonObject(Utils.GetJson(StepInfo, k)));
        });
        _activeInfo1023.stepInfos = dicStepInfo;

        // "luckyList" must also be present, for the same reason as "taskList".
        _activeInfo1023.luckList = ActiveInfo1023.LuckListItem.CreateListFromJA(Utils.GetArray(Info,"luckyList"));
        _activeInfo1023.currentPos = Utils.GetInt(Info, "currentPosition",-1);
        // remainCost is a list built from an object, while cost is a single Item. The field
        // comments show both in the [1, diamonds] form.
        _activeInfo1023.remainCost = Item.CreateItemListFromJson(Utils.GetJson(Info, "remainCost"), true);
        _activeInfo1023.cost = Item.CreateItemFromJson(Utils.GetJson(Info, "cost"), true);
        _activeInfo1023.freeLotteryNum = Utils.GetInt(Info, "freeLotteryNum", -1);
        _activeInfo1023.treasureNum = Utils.GetInt(Info, "treasureNum",-1);
        // selfRank is -1 both when the player is outside the top 50 and when the key is missing.
        _activeInfo1023.selfRank = Utils.GetInt(Info, "selfRank",-1);
        _activeInfo1023.selfScore = Utils.GetInt(Info, "selfScore", -1);
        _activeInfo1023.isNewAct = Utils.GetInt(Info, "isNewAct", -1);
        return _activeInfo1023;
    }
}
