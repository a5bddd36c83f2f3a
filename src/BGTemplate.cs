/*
 * Holds one row of four path strings. Path and NetPath come from path and netpath. LightPath and
 * LightNetPath come from the normalpath and normalnetpath fields.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class BGTemplate:ITemplate
{
	
	public BGTemplate()
	{
	}

	public void Analysic(int templateId, JsonObject templateJson)
	{
		ID = templateId;
		Path = Utils.GetString(templateJson, "path");
		NetPath = Utils.GetString(templateJson, "netpath");
		LightPath = Utils.GetString(templateJson, "normalpath");
		LightNetPath = Utils.GetString(templateJson, "normalnetpath");
	}
	/// <summary>
	/// 模板ID
	/// </summary>
	public int ID { get; private set; }
	public string Path { get; private set; }
	public string NetPath { get; private set; }
	public string LightPath { get; private set; }
	public string LightNetPath { get; private set; }
}
