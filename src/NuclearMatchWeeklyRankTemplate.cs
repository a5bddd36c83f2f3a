/*
 * Reads one weekly rank reward row. Unlike the daily table, the whole row is the award, and
 * RankRage is just the row id as text, so id 3 gives "3".
 */
using UnityEngine;
using SimpleJson;

public class NuclearMatchWeeklyRankTemplate : FrameWork.ITemplate {

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		RankRage = templateId.ToString();
		Awards = Item.CreateItemFromJson( templateJson,false );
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
