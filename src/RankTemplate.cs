/*
 * Parses a leaderboard row. "explain" names a separate JSON document fetched through JsonMgr.
 * AddExplain copies the localized title and content of the entry whose key matches this row's id.
 */
using SimpleJson;


/// <summary>
/// 排行榜配置表
/// </summary>
public class RankTemplate : FrameWork.ITemplate
{

	public RankTemplate() {}

	public void Analysic(int id, JsonObject templateJson) 
	{
		TemplateID = id;
		RankName = Localization.Get(Utils.GetString(templateJson, "name", string.Empty));
		AwardTitleName = Utils.GetInt(templateJson, "awardName", 1);

		string rankInfo = Utils.GetString(templateJson, "explain", string.Empty);
		if(!string.IsNullOrEmpty(rankInfo)) {
			// TemplateID is assigned first because AddExplain matches keys against it.
			AddExplain(Singleton<FrameWork.JsonMgr>.Instance().Get(rankInfo));
		}


	}

	///模版编号
	public int TemplateID {
		get; private set;
	}

	//排行榜名字
	public string RankName {
		get; private set;
	}

	//领取金币时的排名名称
	public int AwardTitleName {
		get; private set;
	}

	public string ExplainTitle {
		get; private set;
	}

	public string ExplainContent {
		get; private set;
	}



	/// <summary>
	/// Every key must parse as an int, otherwise int.Parse throws. If no key equals TemplateID,
	/// both explain properties stay null. For id 2, only the entry under "2" is read.
	/// </summary>
	private void AddExplain(JsonObject obj) {
		foreach (string item in obj.Keys)
		{
			int itemId = int.Parse(item.ToString());
			if(itemId == TemplateID) {
				JsonObject tempJson = (JsonObject)obj[itemId.ToString()];
				ExplainTitle = Localization.Get(Utils.GetString(tempJson, "title", string.Empty));
				ExplainContent = Localization.Get(Utils.GetString(tempJson, "content", string.Empty));
			}
		}
	}
}
