/*
 * Parses one task row. Type, event and guild experience values are read alongside the localized
 * name and description, the award list, and an optional notify string and room id.
 */
using UnityEngine;
using SimpleJson;

public class TaskTemplate : FrameWork.ITemplate {

	public TaskTemplate ()
	{
	}
	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		Type = Utils.GetInt (templateJson, "type", -1);
		Name = Localization.Get (Utils.GetString (templateJson, "name", string.Empty));
		// The description comes from the key "description", not "desc" as in other tables.
		Desc = Localization.Get (Utils.GetString (templateJson, "description", string.Empty));

		Event = Utils.GetInt(templateJson, "event", -1);
		// Progress defaults to 0 rather than -1, so a missing target reads as zero.
		Progress = Utils.GetInt (templateJson, "progress", 0);
		Guildexp =  Utils.GetInt(templateJson, "guildexp", -1);

		Awards = Item.CreateItemListFromJson (Utils.GetJson (templateJson, "award"), false);

		// TurnNotify stays raw and unlocalized. TurnRoomId is -1 when the row has none.
		TurnNotify = Utils.GetString (templateJson, "turnNotify", string.Empty);
		TurnRoomId = Utils.GetInt (templateJson, "turnRoomId", -1);
	}
	#endregion
	public int Guildexp {
		get;
		private set;
	}
	
	public int Event {
		get;
		private set;
	}
	
	public int TemplateId {
		get;
		private set;
	}
	public string Name {
		get;
		private set;
	}
	public string Desc {
		get;
		private set;
	}
	public int Progress {
		get;
		private set;
	}
	public int Type {
		get;
		private set;
	}
	public System.Collections.Generic.List<Item> Awards {
		get;
		set;
	}
	public string TurnNotify{
		get;
		private set;
	}
	public int TurnRoomId{
		get;
		private set;
	}
}
