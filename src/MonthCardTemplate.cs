/*
 * Reads a month card: a gain-day count and the "awards" object, copied as string key/value pairs.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class MonthCardTemplate : ITemplate
{
    public int ID { get; private set; }

    public Dictionary<string, string> AwardJson { get; private set; }

    public int GainDays { get; private set; }

    public MonthCardTemplate()
    {
    }

    public void Analysic(int templateId, JsonObject json)
    {
        this.ID = templateId;
        JsonObject award = Utils.GetJson(json, "awards");
        this.GainDays = Utils.GetInt(json, "gainDays", -1);
        this.AwardJson = new Dictionary<string, string>();
        Utils.ForEach(award, delegate (string o, object b)
        {
            // Each value is converted with ToString, so numbers are stored in text form.
            this.AwardJson.Add(o, b.ToString());
        });
    }
}
