/*
 * Parses one stage row of the "ninetower" table: text fields, a target number, a king-level flag,
 * an optional fish group id list and an award list.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;

public class NineTwTemplate : FrameWork.ITemplate {

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		Desc = Utils.GetString (templateJson, "missonTargetDesc", string.Empty);
		Infoma = Utils.GetString (templateJson, "missonInformation", string.Empty);
		MissionNum = Utils.GetInt (templateJson, "missonTarget", -1);
		IsKingLevel = Utils.GetBool (templateJson, "isKingLevel", false);
		// FishGroup is filled only when "fishgroupID" exists and otherwise stays null, so callers
		// must check for null. Only the object's keys are read as ids and its values are ignored,
		// so {"12":1,"15":1} yields [12, 15].
		if (Utils.GetJson (templateJson, "fishgroupID") != null)
		{
			FishGroup = new List<int> ();
			JsonObject fisharry = Utils.GetJson (templateJson, "fishgroupID");
			Utils.ForEach (fisharry, (k ,v) => {
				FishGroup.Add (Utils.TryParseInt(k)); });
		}


		// The award list comes from the nested "missonAward" object.
		Award = Item.CreateItemListFromJson (Utils.GetJson (templateJson, "missonAward"), false);
	}
	#endregion

	public int TemplateId {get; private set;}
	public string Desc { get; private set; }
	public string Infoma { get; private set; }
	//奖励
	public List<Item> Award { get; private set; }
	public int MissionNum { get; private set; }
	//鱼群ID
	public List<int> FishGroup { get; private set; }
	//免死关卡
	public bool IsKingLevel { get; private set; }
}
