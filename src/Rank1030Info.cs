/*
 * Holds one ranking entry parsed from a JSON object, with integer keys defaulting to -1 and Id set
 * to the entry's position in the rank array.
 */
using SimpleJson;

public class Rank1030Info
{
    public Rank1030Info(JsonObject json, int id)
    {
        this.Uid = Utils.GetInt(json, "uid", -1);
        this.Score = Utils.GetInt(json, "score", -1);
        // Time may hold seconds or milliseconds; Activity1030RankItem tells them apart by size.
        this.Time = Utils.GetULong(json, "time");
        this.Money = Utils.GetULong(json, "money");
        this.NickName = Utils.GetString(json, "nickName");
        this.Vip = Utils.GetInt(json, "vip", -1);
        this.Ground = Utils.GetString(json, "ground");
        this.Achieve = Utils.GetString(json, "achieve");
        this.Id = id;
    }

    public int Uid { get; set; }
    public int Score { get; set; }
    public ulong Time { get; set; }
    public ulong Money { get; set; }
    public string NickName { get; set; }
    public int Vip { get; set; }
    public string Ground { get; set; }
    public string Achieve { get; set; }
    public int Id { get; set; }
}
