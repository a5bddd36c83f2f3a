/*
 * Reads one daily rank reward row. The award comes from the nested "award" object. RankRage is the
 * raw "show" string, which is not localized and is empty when absent.
 */
using UnityEngine;
using SimpleJson;

public class NuclearMatchDailyRankTemplate : FrameWork.ITemplate {

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		Awards = Item.CreateItemFromJson( Utils.GetJson(templateJson, "award"), false );
		RankRage = Utils.GetString (templateJson, "show", string.Empty);
	}
	#endregion

	public int TemplateId {
		get;
		private set;
	}

	public Item Awards {
		get;
		set;
	}

	public string RankRage {
		get;
		set;
	}
}
