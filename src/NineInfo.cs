/*
 * Parses nine-tower ranking rows, room invitations and the player's own tower state from server
 * JSON, with -1 fallbacks for missing integers. The ranking list is keyed by each row's rank
 * field. NineRoomInfo has no parser here and is filled by assignment.
 */
using System.Collections.Generic;
using FrameWork;

public class NineTowerRankItem
{
    public int Rank;
    public int Title;
    public int Vip;
    public int FaceID;
    public string Uid = string.Empty;
    public string Name;

    public Item Award;

    public int GameOverTimes;//在该层死亡次数
    public int FallBulNum;//获得炸弹数
    /// <summary>
    /// Every field comes from jo, with Rank taken from its rank field. Award is built from the last
    /// id/count pair of the award object, or is null when that object is empty.
    /// </summary>
    public static NineTowerRankItem CreateFromJsonObject(int rank, SimpleJson.JsonObject jo)
    {
        return new NineTowerRankItem
        {
            Rank = jo.GetInt("rank", -1),
            Title = jo.GetInt("achievementID", -1),
            Vip = jo.GetInt("vip_level", -1),
            FaceID = jo.GetInt("faceID", -1),
            Uid = jo.GetString("uid"),
            Name = jo.GetString("nickName"),

            Award = Item.CreateItemFromJson(jo.GetJson("award")),
            GameOverTimes = jo.GetInt("passTimes", -1),
            FallBulNum = jo.GetInt("nuclear", -1)
        };
    }


    /// <summary>
    /// Rows are keyed by their rank field. The first row for a rank wins and later duplicates are
    /// skipped, and rows without a rank share key -1.
    /// </summary>
    public static Dictionary<int, NineTowerRankItem> CreateListFromJsonObject(SimpleJson.JsonArray ja)
    {
        Dictionary<int, NineTowerRankItem> ret = new Dictionary<int, NineTowerRankItem>();

        ja.ForEach(item =>
        {
            SimpleJson.JsonObject mi = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(item.ToString());
            if (!ret.ContainsKey(mi.GetInt("rank", -1)))
            {
                ret.Add(mi.GetInt("rank", -1), NineTowerRankItem.CreateFromJsonObject(mi.GetInt("rank", -1), mi));
            }   
        });

        return ret;
    }
}

public class NineRoomInfo
{
    public int TableId;
    public string GameFrameId = string.Empty;

    public int CurLayer;
    public int RemainedNum;
    public int TotalNum;
    public int CurFishType;

    public bool IsFinished = false;
}

public class NineRoomInviteInfo
{
    public int TableId;
    public string GameFrameId;
    public string NickName;
    public string Uid;

    public static NineRoomInviteInfo CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new NineRoomInviteInfo
        {
            TableId = jo.GetInt("tableID", -1),
            GameFrameId = jo.GetString("sid"),
            NickName = jo.GetString("inviteeName"),
            Uid = jo.GetString("invitee")
        };
    }
}

public class NineTowerSelfInfo
{
    public int tableID = -1;
    public string gameFrameId = string.Empty;
    public int CurrenLayer;

    public Dictionary<int, NineAwardStatus> AwardStatus;
    public bool IsAlive;
    public ChallengeStatus challengeStatus;

    /// <summary>
    /// layerAward maps layer keys to status codes: each key is parsed to an int and each value is
    /// cast straight to NineAwardStatus. challengeStatus is cast the same way, with 0 when missing.
    /// These casts do not check that the number is a named enum member.
    /// </summary>
    public static NineTowerSelfInfo CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        NineTowerSelfInfo result = new NineTowerSelfInfo();
        result.CurrenLayer = jo.GetInt("currentLayer", -1);
        result.AwardStatus = new Dictionary<int, NineAwardStatus>();

        SimpleJson.JsonObject jsonItems = jo.GetJson("layerAward");

        result.IsAlive = jo.GetBool("isAlive",false);

        result.tableID = jo.GetInt("tableID", -1);
        result.gameFrameId = jo.GetString("gameFrameId");

        result.challengeStatus = (ChallengeStatus)jo.GetInt("challengeStatus", 0);
        jsonItems.ForEach((k, v) =>
        {
            result.AwardStatus.Add(k.TryParseInt(), (NineAwardStatus)v.TryParseInt());
        });

        return result;
    }
}
