/*
 * Reads one player icon row. "sex" is parsed from its text and cast to SexType, becoming 0 when
 * absent. "icon" is kept as a raw string, which is empty when absent.
 */
using UnityEngine;
using SimpleJson;
using System;

public class PlayerIconTemplate : FrameWork.ITemplate {

	public PlayerIconTemplate ()
	{
	}

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateId = templateId;
		Sex = (FrameWork.SexType)(templateJson.ContainsKey ("sex") ? Convert.ToInt32 (templateJson ["sex"].ToString ()) : 0);
		Icon = templateJson.ContainsKey ("icon") ? templateJson ["icon"].ToString () : string.Empty;
	}
	#endregion

	public int TemplateId {get; private set;}

	public string Icon { get; private set; }

	//0女 1男
	public FrameWork.SexType Sex { get; private set; }
}
