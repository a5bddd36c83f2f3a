/*
 * One player level row: the level number, the experience as a long, an award Item list and an
 * icon.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class LevelTemplate : ITemplate
{
    public string Icon { get; private set; }

    public int Id { get; private set; }

    public int Level { get; private set; }

    public long Exp { get; private set; }

    public List<Item> AwardList { get; private set; }

    public LevelTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.Id = id;
        this.Level = Utils.GetInt(js, "level", -1);
        // Experience uses GetLong and defaults to 0 when missing.
        this.Exp = Utils.GetLong(js, "exp", 0L);
        this.AwardList = Item.CreateItemListFromJson(Utils.GetJson(js, "award"), false);
        this.Icon = Utils.GetString(js, "icon", string.Empty);
    }
}
