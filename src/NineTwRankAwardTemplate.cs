/*
 * Builds one rank reward entry from a table row. The row id becomes TemplateId, and the whole row
 * is handed to Item.CreateItemFromJson as the award.
 */
using UnityEngine;
using SimpleJson;

public class NineTwRankAwardTemplate : FrameWork.ITemplate {

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		this.TemplateId = templateId;

        this.Award = Item.CreateItemFromJson(templateJson, false);
	}
	#endregion

    public int TemplateId
    {
        get;
        private set;
    }
    //奖励
    public Item Award { get; set; }

}
