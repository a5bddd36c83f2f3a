/*
 * Holds one turntable template parsed from JSON. Each "plant" entry's "award" item is added to
 * Award in array order. Entries flagged isTopPrize also add a separately created copy of the same
 * item to BigAward. Each "bigAwardShow" entry fills BigAwardShow.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class TurnTableTemplate : ITemplate
{
    public void Analysic(int templateId, JsonObject templateJson)
    {
        // The template id becomes Day; UITurnTable looks templates up by login day and uses id 100
        // for the big-award showcase.
        Day = templateId;
        JsonArray plantArray = Utils.GetArray(templateJson, "plant");
        foreach (JsonObject plantJson in plantArray)
        {
            JsonObject itemJson = Utils.GetJson(plantJson, "award");
            // Award keeps the JSON order, so the zero-based index the server returns for a spin
            // maps straight into this list.
            m_Award.Add(Item.CreateItemFromJson(itemJson, false));
            if (Utils.GetBool(plantJson, "isTopPrize", false))
                m_BigAward.Add(Item.CreateItemFromJson(itemJson, false));
        }

        JsonArray showArray = Utils.GetArray(templateJson, "bigAwardShow");
        foreach (JsonObject showJson in showArray)
        {
            m_BigAwardShow.Add(Item.CreateItemFromJson(showJson, false));
        }
    }

    public int Day { get; private set; }

    private List<Item> m_Award = new List<Item>();
    public List<Item> Award { get { return m_Award; } set { m_Award = value; } }
    public int Times { get; private set; }
    public int VipTimes { get; private set; }
    private List<Item> m_BigAward = new List<Item>();
    public List<Item> BigAward { get { return m_BigAward; } set { m_BigAward = value; } }

    private List<Item> m_BigAwardShow = new List<Item>();
    public List<Item> BigAwardShow { get { return m_BigAwardShow; } set { m_BigAwardShow = value; } }
}
