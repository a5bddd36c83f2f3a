/*
 * Turns server JSON for the dragon nest and dragon event into plain data objects: nest listings
 * with their occupying players, the player's own nest, per-stage dragon status, ranking rows and
 * the dragon's current state. Each class offers a static CreateFromJsonObject. The list builders
 * serialize every array element to text and parse it back into a JsonObject before handing it to
 * that factory. Time fields sent in milliseconds are integer-divided into seconds, and stage
 * templates are looked up in the DragonBombTemplate dictionary by the status value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJson;
using FrameWork;

/// <summary>
/// Plain holder for a dragon fish's sync timing; no parsing is done here.
/// </summary>
public class DragonSyncInfo
{
    public int FishId;
    public float LiveTime;
    public long SendTime;
    public long CreateTime;
    public float Runtime;
    public Fish DragonFish;
}

public class SelfDragonNestInfo
{
    public int leftSecond;
    public DragonNestType nestType;
    public string Code;

    public static SelfDragonNestInfo CreateFromJsonObject(JsonObject js)
    {
        // rtime is in milliseconds, so integer division turns 59999 into 59 and a missing value
        // (-1) into 0.
        return new SelfDragonNestInfo()
            {
                leftSecond = Utils.GetInt(js, "rtime", -1) / 1000,
                nestType = (DragonNestType)Utils.GetInt(js, "nestType", -1),
                Code = Utils.GetString(js, "code", string.Empty)
            };
    }
}

public class DragonNestInfo
{
    public DragonNestStatus ChallengeStatus { get; set; }//通关状态
    public float goal { get; set; }//挑战目标
    public int goalItem { get; set; }//能量上限
    public int LeftTime { get; set; }//关闭剩余时间
    public string Code { get; set; }//临时通关口令
    public string ChampionName { get; set; }//冠军名字
    public int MasterUid { get; set; }//冠军ID
    public List<DragonNestUseInfo> TableUseList { get; set; }//正在挑战使用的桌子
    public int NestNum { get; set; }

    public static DragonNestInfo CreateFromJsonObject(int index,JsonObject js)
    {
        DragonNestInfo info = new DragonNestInfo();
        // goal comes from drainGold and goalItem from drainItem; when the keys are missing, goal
        // defaults to 0 and goalItem to -1.
        info.goal = Utils.GetFloat(js, "drainGold", 0);
        // restTime is converted from milliseconds to whole seconds the same way.
        info.LeftTime = Utils.GetInt(js, "restTime", -1) / 1000;
        info.ChallengeStatus = (DragonNestStatus)Utils.GetInt(js, "isFinished", -1);
        info.TableUseList = DragonNestUseInfo.CreateListFromJsonObject(Utils.GetArray(js, "userInfo"));
        info.Code = Utils.GetString(js, "code", string.Empty);
        info.MasterUid = Utils.GetInt(js, "masterUid", -1);
        info.NestNum = Utils.GetInt(js, "nestNum", -1);
        info.goalItem = Utils.GetInt(js, "drainItem", -1);
        // ChampionName is only read when the nest has been challenged; otherwise it stays null.
        if (info.ChallengeStatus == DragonNestStatus.Challenged)
        {
            info.ChampionName = Utils.GetString(Utils.GetJson(js, "winner"), "nickName", string.Empty);
        }
        return info;
    }

    public static List<DragonNestInfo> CreateListFromJsonObject(JsonArray ja)
    {
        List<DragonNestInfo> list = new List<DragonNestInfo>();

        // Indexes run from 1 to Count and the element at index-1 is taken, so an array of 3 yields
        // 3 entries in array order.
        for (int index = 1; index <= ja.Count; index++)
        {
            // ToString followed by DeserializeObject turns each element, whatever its runtime
            // type, into a fresh JsonObject.
            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(ja[index - 1].ToString());
            list.Add(CreateFromJsonObject(index, jo));
        }

        return list;
    }
}

public class DragonNestUseInfo
{
    public int Uid { get; set; }
    public int Level { get; set; }
    public int FaceId { get; set; }

    public static DragonNestUseInfo CreateFromJsonObject(JsonObject js)
    {
        return new DragonNestUseInfo()
        {
            Uid = Utils.GetInt(js, "uid", -1),
            Level = Utils.GetInt(js, "level", -1),
            FaceId = Utils.GetInt(js, "faceID", -1)
        };
    }

    public static List<DragonNestUseInfo> CreateListFromJsonObject(JsonArray ja)
    {
        List<DragonNestUseInfo> result = new List<DragonNestUseInfo>();
        // Each element keeps its array position in the result list.
        ja.ForEach(js =>
        {
            JsonObject objS = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(js.ToString());
            result.Add(CreateFromJsonObject(objS));
        });


        return result;
    }
}

public class DragonStatusInfo
{
    public DragonBombTemplate Stastus;
    public bool IsFinished;
    public float Progress;

    public static DragonStatusInfo CreateFromJsonObject(JsonObject js)
    {
        DragonStatusInfo result = new DragonStatusInfo();
        // The stage template is fetched by the status value, which defaults to -1 when the key is
        // missing.
        result.Stastus = TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[Utils.GetInt(js, "status", -1)];
        result.IsFinished = Utils.GetBool(js, "isFinished", false);
        var fullValue = Utils.GetFloat(js, "fullValue", 0);
        var curValue = Utils.GetFloat(js, "curValue", 0);
        // Progress is the filled fraction of the stage; for example, curValue 30 with fullValue
        // 120 gives 0.25.
        result.Progress = curValue / fullValue;

        return result;
    }

    public static Dictionary<int, DragonStatusInfo> CreateListFromJsonObject(JsonArray ja)
    {
        Dictionary<int, DragonStatusInfo> result = new Dictionary<int, DragonStatusInfo>();
        ja.ForEach(js =>
        {
            JsonObject objS = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(js.ToString());
            // Keyed by the stage status; Dictionary.Add throws ArgumentException if two elements
            // share a status.
            result.Add(Utils.GetInt(objS, "status", -1), CreateFromJsonObject(objS));
        });

        return result;
    }
}

public class DragonNestCountInfo
{
    public int Id; //用户ID
    public int Rank; //排名
    public string Name;//用户名
    public int Vip;//vip等级
    public int Icon;//头像
    public long Score;//积分
    public List<Item> Award;//奖励
    public List<Item> Bullet;//领炮
    public int Title;

    public static DragonNestCountInfo CreateFromJsonObject(JsonObject js)
    {
        DragonNestCountInfo info = new DragonNestCountInfo();
        info.Id = Utils.GetInt(js, "uid", -1);
        info.Rank = Utils.GetInt(js, "rank", -1);
        info.Name = Utils.GetString(js, "nickName", string.Empty);
        info.Icon = Utils.GetInt(js, "faceID", -1);
        info.Score = Utils.GetLong(js, "score", 0);
        info.Title = Utils.GetInt(js, "achievementID", -1);
        // Both lists start empty, so callers get an empty list rather than null when award or
        // reward is absent.
        if (info.Award == null)
        {
            info.Award = new List<Item>();
        }
        if (info.Bullet == null)
        {
            info.Bullet = new List<Item>();
        }
        // When present, award and reward replace the empty lists with items built from their JSON
        // objects.
        if (js.ContainsKey("award"))
        {
            JsonObject AwardObj = Utils.GetJson(js, "award");
            info.Award = Item.CreateItemListFromJson(AwardObj, false);
        }
        if (js.ContainsKey("reward"))
        {
            info.Bullet = Item.CreateItemListFromJson(Utils.GetJson(js, "reward"), false);
        }

        return info;
    }

    public static List<DragonNestCountInfo> CreateListFromJsonObject(JsonArray ja)
    {
        List<DragonNestCountInfo> result = new List<DragonNestCountInfo>();
        ja.ForEach(js =>
        {
            JsonObject objS = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(js.ToString());
            result.Add(CreateFromJsonObject(objS));
        });

        return result;
    }
}

public class DragonInfo
{
    public DragonBombTemplate Stastus;
    public DragonProgress Progress;
    public int CurHp;
    public int StageChange;

    public static DragonInfo CreateFromJsonObject(JsonObject js)
    {
        // Stastus looks up the stage template by status, while Progress, CurHp and StageChange
        // default to -1 when their keys are absent.
        return new DragonInfo()
        {
            Stastus = TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[Utils.GetInt(js, "status", -1)],
            Progress = (DragonProgress)Utils.GetInt(js, "progress", -1),
            CurHp = Utils.GetInt(js, "curHP", -1),
            StageChange = Utils.GetInt(js, "stageChange", -1)
        };
    }
        

}
