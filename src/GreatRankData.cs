/*
 * Turns server JSON for the ranking feature into plain data objects: the feature switches and
 * per-rank awards, ranked player entries, the current and previous week's boards, and respect
 * records. Each type has a static factory that reads fields through Utils getters, with a fallback
 * default for every field. The list factories turn each array element back into a JsonObject
 * before passing it to the single-object factory. GreatRankInfo builds the board and record types,
 * and no type here holds shared state.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class GreatRankConfig
{
    public bool GlobalSwitch;
    public bool ScoreRankSwitch;
    public bool BulletRankSwitch;
    public Dictionary<int, Item> ScoreRankAward;

    public static GreatRankConfig CreateFromJsonObject(JsonObject jo)
    {
        GreatRankConfig ret = new GreatRankConfig();
        ret.GlobalSwitch = Utils.GetBool(jo, "globalSwitch", false);
        // The server calls the score board switch winRankSwitch and the bullet board switch
        // bombRankSwitch, so the JSON keys and field names differ; keep this mapping when renaming
        // either side.
        ret.ScoreRankSwitch = Utils.GetBool(jo, "winRankSwitch", false);
        ret.BulletRankSwitch = Utils.GetBool(jo, "bombRankSwitch", false);

        ret.ScoreRankAward = new Dictionary<int, Item>();
        JsonObject awardJo = Utils.GetJson(jo, "rankAward");
        // Each key of rankAward is read as a rank and its value as an award object; Dictionary.Add
        // throws if two keys parse to the same integer.
        Utils.ForEach(awardJo, (k, v) => {
            ret.ScoreRankAward.Add(Utils.TryParseInt(k), Item.CreateItemFromJson(Utils.GetJson(awardJo, k)));
        });
        return ret;
    }
}

public class GreatRankItemInfo
{
    public int Rank;
    public ulong Score;
    public Item Award;
    public string Uid = string.Empty;
    public string Name;
    public int Vip;
    public int FaceID;
    public int AchievementID;

    public static GreatRankItemInfo CreateFromJsonObject(int rank, JsonObject jo)
    {
        GreatRankItemInfo ret = new GreatRankItemInfo();
        // Missing integers fall back to -1 and a missing score to 0, so -1 in any of these fields
        // marks an absent value rather than a real rank or id.
        ret.Rank = Utils.GetInt(jo, "rank", -1);
        ret.Score = Utils.GetULong(jo, "score", 0);
        ret.Award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"));
        ret.Uid = Utils.GetString(jo, "uid", string.Empty);
        ret.Name = Utils.GetString(jo, "nickName", string.Empty);
        ret.FaceID = Utils.GetInt(jo, "faceID", -1);
        ret.AchievementID = Utils.GetInt(jo, "achievementID", -1);
        ret.Vip = Utils.GetInt(jo, "vip_level", -1);
        return ret;
    }

    /// <summary>
    /// Keys the result by each entry's rank field. When several entries share a rank, including
    /// several with no rank (all keyed -1), only the first in array order is kept.
    /// </summary>
    public static Dictionary<int, GreatRankItemInfo> CreateListFromJsonObject(JsonArray ja)
    {
        Dictionary<int, GreatRankItemInfo> ret = new Dictionary<int, GreatRankItemInfo>();
        ja.ForEach((item) => {
            // Each element is turned back into JSON text and parsed again, so the Utils getters
            // receive a JsonObject.
            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
            if (!ret.ContainsKey(Utils.GetInt(jo, "rank", -1))) {
                ret.Add(Utils.GetInt(jo, "rank", -1), CreateFromJsonObject(Utils.GetInt(jo, "rank", -1), jo));
            }
        });
        return ret;
    }
}

public class GreatRankInfo {
    public Dictionary<int, GreatRankItemInfo> AgoWeekRank;
    public Dictionary<int, GreatRankItemInfo> NowWeekRankScore;
    public Dictionary<int, GreatRankItemInfo> NowWeekRankBullet;

    public List<TodeyWorshipRecordInfo> TodeyWorshipRecord;

    public int SelfScoreRank;
    public int SelfBulletRank;

    public int RemainTimes;
    public int TotalTimes;

    public static GreatRankInfo CreateFromJsonObject(JsonObject jo)
    {
        GreatRankInfo ret = new GreatRankInfo();
        // The three boards come from lastWeekRank, winRank and bombPointRank; as in
        // GreatRankConfig, win means score and bomb means bullet.
        ret.AgoWeekRank = GreatRankItemInfo.CreateListFromJsonObject(Utils.GetArray(jo, "lastWeekRank"));
        ret.NowWeekRankScore = GreatRankItemInfo.CreateListFromJsonObject(Utils.GetArray(jo, "winRank"));
        ret.NowWeekRankBullet = GreatRankItemInfo.CreateListFromJsonObject(Utils.GetArray(jo, "bombPointRank"));
        ret.TodeyWorshipRecord = TodeyWorshipRecordInfo.CreateListFromJsonArray(Utils.GetArray(jo, "todayRespectRecord"));
        // Remaining and total respect counts come from the nested respectTimes object, and the
        // player's own ranks from the nested selfRank object; each falls back to -1 when its key
        // is absent.
        ret.RemainTimes = Utils.GetInt(Utils.GetJson(jo, "respectTimes"), "remainTimes", -1);
        ret.TotalTimes = Utils.GetInt(Utils.GetJson(jo, "respectTimes"), "totalTimes", -1);
        ret.SelfScoreRank = Utils.GetInt(Utils.GetJson(jo, "selfRank"), "score", -1);
        ret.SelfBulletRank = Utils.GetInt(Utils.GetJson(jo, "selfRank"), "bullet", -1);
        return ret;
    }
}

public class WorshipRecordInfo
{
    public string DateTime;
    public int Type;
    public string OtherUid;
    public string OtherName;
    public Item Award;


    public static WorshipRecordInfo CreateFromJsonObject(JsonObject jo)
    {
        WorshipRecordInfo ret = new WorshipRecordInfo();
        // respectTime is read as a long, with 0 when absent, converted to a DateTime and stored
        // already formatted as text.
        ret.DateTime = Utils.FormatSystemTimeWithPoint(Utils.ParseDateTime(Utils.GetLong(jo, "respectTime", 0))) ;
        ret.Type = Utils.GetInt(jo, "type", -1);
        ret.OtherUid = Utils.GetString(jo, "uid", string.Empty);
        ret.OtherName = Utils.GetString(jo, "nickName", string.Empty);
        ret.Award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"));
        return ret;
    }

    public static List<WorshipRecordInfo> CreateListFromJsonObject(JsonArray ja)
    {
        List<WorshipRecordInfo> ret = new List<WorshipRecordInfo>();
        ja.ForEach((item) => {
            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
            ret.Add(CreateFromJsonObject(jo));
        });
        return ret;
    }
}

public class TodeyWorshipRecordInfo
{
    public int Type;
    public string OtherUid;

    public static TodeyWorshipRecordInfo CreateFromJsonObject(JsonObject jo)
    {
        TodeyWorshipRecordInfo ret = new TodeyWorshipRecordInfo();
        ret.Type = Utils.GetInt(jo, "type", -1);
        // The target uid is read from mogulId, the same key GreatRankMgr.OnWorship writes into its
        // request, so that request object can be parsed straight into a local record.
        ret.OtherUid = Utils.GetString(jo, "mogulId", string.Empty);
        return ret;
    }

    /// <summary>
    /// Keeps every element in array order, duplicates included.
    /// </summary>
    public static List<TodeyWorshipRecordInfo> CreateListFromJsonArray(JsonArray ja)
    {
        List<TodeyWorshipRecordInfo> wrilist = new List<TodeyWorshipRecordInfo>();
        ja.ForEach((item) => {
            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
            wrilist.Add(CreateFromJsonObject(jo));
        });
        return wrilist;
    }
}
