/*
 * Parses one share entry: platform type, localized name and description, icon, count, refresh time
 * and a list of share rewards.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;

public class ShareTemplate : FrameWork.ITemplate {

	public ShareTemplate ()
	{
	}

	#region ITemplate implementation
	public void Analysic (int id, JsonObject templateJson)
	{
		TemplateId = id;
		PlatformType = Utils.GetInt (templateJson, "platformType", -1);
		Name = Localization.Get (Utils.GetString (templateJson, "name", string.Empty));
		Icon = Utils.GetString (templateJson, "icon", string.Empty);
		Desc = Localization.Get (Utils.GetString (templateJson, "desc", string.Empty));
		Count = Utils.GetInt (templateJson, "count" , -1);
		// Refreshtime is read from the "time" key.
		Refreshtime =  Utils.GetInt (templateJson, "time", -1);

		// Rewards come from the nested "shareAward" object. Callers receive whatever list
		// Item.CreateItemListFromJson returns.
		AwardList = Item.CreateItemListFromJson (Utils.GetJson (templateJson, "shareAward"), false);
	}
	#endregion

	public List<Item> AwardList { get; private set; }
	public string Desc {
		get;
		private set;
	}
	//分享平台 -2 vip
	public int PlatformType {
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
	public string Icon {
		get;
		private set;
	}
	public int Count {
		get;
		private set;
	}

	public int Refreshtime {
		get;
		private set;
	}
}
