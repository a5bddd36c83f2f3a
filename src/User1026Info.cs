/*
 * Holds one user's entry parsed from a JSON object, including an award item built from the nested
 * "award" object; missing integer keys become -1.
 */
using SimpleJson;

public class User1026Info
{
    public User1026Info(JsonObject json)
    {
        this.Uid = Utils.GetInt(json, "uid", -1) == -1 ? Utils.GetInt(json, "uid", -1) : Utils.TryParseInt(Utils.GetString(json, "uid"));
        this.NickName = Utils.GetString(json, "nickName");
        this.Vip = Utils.GetInt(json, "vip", -1);
        this.FaceID = Utils.GetInt(json, "faceID", -1);
        this.Level = Utils.GetInt(json, "level", -1);
        // The lucky value is read from "luckValue" first, and only if that yields -1 from
        // "luckyValue", so either key fills it; if both are absent it stays -1.
        this.LuckyValue = Utils.GetInt(json, "luckValue", -1);
        this.LuckyValue = this.LuckyValue == -1 ? Utils.GetInt(json, "luckyValue", -1) : this.LuckyValue;
        this.JoinTime = Utils.GetString(json, "joinTime");
        this.Title = Utils.GetString(json, "title");
        this.Rank = Utils.GetInt(json, "rank", -1);
        this.Award = Item.CreateItemFromJson(Utils.GetJson(json, "award"), true);
        this.Time = Utils.GetString(json, "time");
    }

    public int Uid { get; set; }

    public string NickName { get; set; }

    public Item Award { get; set; }

    public int LuckyValue { get; set; }

    public string JoinTime { get; set; }

    public int Vip { get; set; }

    public int FaceID { get; set; }

    public int Level { get; set; }
    public string Title { get; set; }
    public int Rank { get; set; }
    public string Time { get; set; }
}
