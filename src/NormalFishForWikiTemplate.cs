/*
 * Keeps a wiki fish row's id and its "type" field, with -1 passed as the default.
 */
using SimpleJson;

public class NormalFishForWikiTemplate : FrameWork.ITemplate {

	#region ITemplate implementation

	public void Analysic (int id, JsonObject js)
	{
		this.templateID = id;
		this.type = Utils.GetInt (js, "type", -1);
	}

	#endregion

	public int templateID;
	public int type;
}
