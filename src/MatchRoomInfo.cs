/// <summary>
/// 比赛场房间信息
/// </summary>
public class MatchRoomInfo
{
    public MatchRoomStatus Status { get; set; }

    public bool IsAllow { get; set; }

    /// <summary>
    /// 挑战次数
    /// </summary>
    public int ChallengeTimes { get; set; }

    public Item JoinCost { get; set; }

    public int CurrentBullet { get; set; }

    public ulong CurrentScore { get; set; }

    /// <summary>
    /// Unknown status codes fall back to Close, and the bullet count is read from the token field.
    /// JoinCost holds the last id/count pair of the cost object, or null when that object is empty.
    /// </summary>
    public static MatchRoomInfo CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new MatchRoomInfo
        {
            Status = jo.GetInt("status", -1).ParseEnum(MatchRoomStatus.Close),
            IsAllow = jo.GetBool("allow"),
            ChallengeTimes = jo.GetInt("times", -1),
            JoinCost = Item.CreateItemFromJson(jo.GetJson("cost")),
            CurrentBullet = jo.GetInt("token", -1),
            CurrentScore = jo.GetULong("score")
        };
    }

    /// <summary>
    /// Reads only the status field, with the same Close fallback as the full parse.
    /// </summary>
    public static MatchRoomStatus ChangeStatus(SimpleJson.JsonObject jo)
    {
        return jo.GetInt("status", -1).ParseEnum(MatchRoomStatus.Close);
    }
}

public class MatchRankPlayerInfo
{
    public string Name { get; set; }
    public ulong Score { get; set; }
    public ulong Uid { get; set; }

    /// <summary>
    /// Name comes from nickName, or else from a rank label built from the rank field, and stays
    /// null when neither is present. A row without uid returns null instead of a partial object,
    /// even though name and score have already been read.
    /// </summary>
    public static MatchRankPlayerInfo CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        MatchRankPlayerInfo info = new MatchRankPlayerInfo();
        if (jo.ContainsKey("nickName"))
        {
            info.Name = jo.GetString("nickName");
        }
        else if (jo.ContainsKey("rank"))
        {
            info.Name = "第" + jo.GetString("rank", string.Empty) + "名积分";
        }

        if (jo.ContainsKey("score"))
        {
            info.Score = jo.GetULong("score");
        }

        if (jo.ContainsKey("uid"))
        {
            info.Uid = jo.GetULong("uid");
        }
        else
        {
            return null;
        }

        return info;
    }

    /// <summary>
    /// Each element is round-tripped through ToString and DeserializeObject. Whatever
    /// CreateFromJsonObject returns is added, so the list can contain null entries for rows without
    /// uid.
    /// </summary>
    public static System.Collections.Generic.List<MatchRankPlayerInfo> CreateListFromJsonObject(SimpleJson.JsonArray js)
    {
        System.Collections.Generic.List<MatchRankPlayerInfo> list = new System.Collections.Generic.List<MatchRankPlayerInfo>();

        js.ForEach(item =>
        {
            SimpleJson.JsonObject mi = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(item.ToString());
            list.Add(CreateFromJsonObject(mi));
        });

        return list;
    }
}

/// <summary>
/// Holds the player's own daily and weekly rank and score; nothing shown here fills it from JSON.
/// </summary>
public class MatchRoomSelfInfo
{
    public int DayRank { get; set; }
    public ulong DayScore { get; set; }

    public int WeekRank { get; set; }
    public ulong WeekScore { get; set; }
}


/// <summary>
/// 比赛场结算
/// </summary>
public class MatchRoomSettleAccount
{
    public ulong RoundScore { get; set; }

    public float VipAdd { get; set; }
    public float TimesAdd { get; set; }

    public ulong DayTopScore { get; set; }
    public int DayRank { get; set; }
    public Item Award { get; set; }

    /// <summary>
    /// The bonus factors fall back to 0. Rank, top score and award all come from the nested
    /// dailyRank object, which is fetched once per field.
    /// </summary>
    public static MatchRoomSettleAccount CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new MatchRoomSettleAccount
        {
            RoundScore = jo.GetULong("finalScore", 0),
            VipAdd = jo.GetFloat("vip_add", 0),
            TimesAdd = jo.GetFloat("times_add", 0),
            DayRank = jo.GetJson("dailyRank").GetInt("rank", -1),
            DayTopScore = jo.GetJson("dailyRank").GetULong("score", 0),
            Award = Item.CreateItemFromJson(jo.GetJson("dailyRank").GetJson("award"))
        };
    }
}

/// <summary>
/// 比赛场奖励信息
/// </summary>
public class MatchRoomAward
{
    public int AwardId { get; set; }
    public MatchAwardType RankType { get; set; }
    public int Rank { get; set; }
    public string Date { get; set; }
    public MatchAwardStatus Status { get; set; }
    public Item Award { get; set; }

    /// <summary>
    /// Unknown type codes fall back to Daily and unknown status codes to Finish. Date keeps only
    /// its first ten characters, so the date string must be at least ten characters long or
    /// Substring throws.
    /// </summary>
    public static MatchRoomAward CreateFromJsonObject(SimpleJson.JsonObject jo)
    {
        return new MatchRoomAward
        {
            AwardId = jo.GetInt("id", -1),
            RankType = jo.GetInt("type", -1).ParseEnum(MatchAwardType.Daily),
            Rank = jo.GetInt("rank", -1),
            Date = jo.GetString("date", string.Empty).Substring(0, 10),
            Status = jo.GetInt("status", -1).ParseEnum(MatchAwardStatus.Finish),
            Award = Item.CreateItemFromJson(jo.GetJson("award"))
        };
    }

    /// <summary>
    /// Uses the same element round trip as the ranking list, and every element yields one award in
    /// array order.
    /// </summary>
    public static System.Collections.Generic.List<MatchRoomAward> CreateListFromJsonObject(SimpleJson.JsonArray js)
    {
        System.Collections.Generic.List<MatchRoomAward> ret = new System.Collections.Generic.List<MatchRoomAward>();

        js.ForEach(item =>
        {
            SimpleJson.JsonObject mi = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(item.ToString());
            ret.Add(CreateFromJsonObject(mi));
        });

        return ret;
    }
}
