/*
 * One leaderboard entry parsed from a rank JSON object and tagged with its track; absent numeric
 * fields become -1 and an absent nickname becomes empty.
 */
using SimpleJson;

public class Rank1037Info
{
    public Rank1037Info(JsonObject json, Rank1037Type type)
    {
        Uid = Utils.GetInt(json, "uid", -1);
        NickName = Utils.GetString(json, "nickName", string.Empty);
        Point = Utils.GetInt(json, "point", -1);
        Award = Utils.GetInt(json, "award", -1);
        RankType = type;
    }

    public int Uid { get; set; }
    public string NickName { get; set; }
    public int Point { get; set; }
    public int Award { get; set; }
    public Rank1037Type RankType { get; set; }
}
