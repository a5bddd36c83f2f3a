/*
 * Reads one lottery tier. The record id is stored as Level. Each entry of "awardList" and the
 * "costItem" object each contribute only the first Item that Item.CreateItemListFromJson produces.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class LotteryTemplate : ITemplate
{
    public int Level { get; private set; }

    public string Name { get; private set; }

    public Item CostItem { get; private set; }

    public List<Item> Awardlist { get; private set; }

    public LotteryTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.Level = id;
        this.Name = Localization.Get(Utils.GetString(js, "name", string.Empty));
        this.Awardlist = new List<Item>();
        ((List<object>)Utils.GetArray(js, "awardList")).ForEach(delegate (object a)
        {
            // Each array element is cast to JsonObject. Only index 0 of the list built from its
            // "award" object is kept.
            this.Awardlist.Add(Item.CreateItemListFromJson(Utils.GetJson((JsonObject)a, "award"), false)[0]);
        });
        this.CostItem = Item.CreateItemListFromJson(Utils.GetJson(js, "costItem"), false)[0];
    }
}
