/*
 * Reads one supply row. The row id, the raw unlocalized "desc" and the "awardList" object are
 * turned into an Item list.
 */
using SimpleJson;
using System.Collections.Generic;

public class SupplyTemplate : FrameWork.ITemplate
{

    public SupplyTemplate() { }

    #region ITemplate implementation
    public void Analysic(int templateId, JsonObject json)
    {
        this.ID = templateId;
        this.desc = Utils.GetString(json, "desc", string.Empty);
		this.awardItems = Item.CreateItemListFromJson(Utils.GetJson( json, "awardList"), false);
    }
    #endregion

    public int ID
    {
        get;
        private set;
    }

    public string desc
    {
        get;
        private set;
    }

    public List<Item> awardItems
    {
        get;
        private set;
    }

}
