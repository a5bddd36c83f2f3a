/*
 * Holds two VIP thresholds read from the config record.
 */
using FrameWork;
using SimpleJson;

public class HFConfigTemplate : ITemplate
{
    public int Id { get; private set; }

    public int HFVIPControll { get; private set; }

    public int TextInfoVIPControll { get; private set; }

    public HFConfigTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.Id = id;
        // Both thresholds default to 6 when their key is missing, not -1 like most templates here.
        this.HFVIPControll = Utils.GetInt(js, "hfvipcontroll", 6);
        this.TextInfoVIPControll = Utils.GetInt(js, "textinfovipcontroll", 6);
    }
}
