/*
 * Reads one task box row: an "exp" number, -1 when absent, and an award list from the nested
 * "award" object. Awards has a public setter.
 */
using UnityEngine;
using SimpleJson;

public class TaskBoxTemplate : FrameWork.ITemplate {

	public TaskBoxTemplate ()
	{
	}
	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		Exp = Utils.GetInt (templateJson, "exp", -1);
		Awards = Item.CreateItemListFromJson (Utils.GetJson (templateJson, "award"), false);
	}
	#endregion
	public int Exp {
		get;
		private set;
	}
	public int TemplateId {
		get;
		private set;
	}
	public System.Collections.Generic.List<Item> Awards {
		get;
		set;
	}

}
