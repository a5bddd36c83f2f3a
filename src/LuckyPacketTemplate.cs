/*
 * One lucky packet definition. Start and end times are kept as raw strings and awards as a raw
 * JsonObject. Range is read from the key "wave".
 */
using FrameWork;
using SimpleJson;
using System;

public class LuckyPacketTemplate : ITemplate
{
    public int Type { get; private set; }

    public int TemplateId { get; private set; }

    public string StartTime { get; private set; }

    public string EndTime { get; private set; }

    public JsonObject Awards { get; private set; }

    public float Range { get; private set; }

    public LuckyPacketTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.TemplateId = id;
        this.StartTime = Utils.GetString(js, "startTime", string.Empty);
        this.EndTime = Utils.GetString(js, "endTime", string.Empty);
        this.Awards = Utils.GetJson(js, "award");
        this.Range = Utils.GetFloat(js, "wave", 0f);
        this.Type = Utils.GetInt(js, "type", -1);
    }
}
