/*
 * One guild level row: member capacity, experience stored as a ulong, a single upgrade cost Item
 * and a red packet limit.
 */
using FrameWork;
using SimpleJson;

public class GuildLevelTemplate : ITemplate
{
    public int Id { get; private set; }

    public int MemberTopLimit { get; private set; }

    public ulong Experience { get; private set; }

    public Item CostItem { get; private set; }

    public int RedPacketTopLimit { get; private set; }

    public GuildLevelTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.Id = id;
        this.MemberTopLimit = Utils.GetInt(js, "capacity", -1);
        this.Experience = Utils.GetULong(js, "exp", 0UL);
        // Item.CreateItemFromJson yields one Item from the "upgrade" object.
        this.CostItem = Item.CreateItemFromJson(Utils.GetJson(js, "upgrade"), false);
        this.RedPacketTopLimit = Utils.GetInt(js, "packetUpperLimit", -1);
    }
}
