/*
 * Parses one starter package. The row id is the goods id, the scalar fields default to -1, and the
 * "package" array is turned into RookiePackageItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class RookiePackageTemplate : FrameWork.ITemplate
{
    public RookiePackageTemplate()
    { 
    }

	public void Analysic(int templateId, JsonObject templateJson)
	{
		GoodsID = templateId;
		LastTime = Utils.GetInt (templateJson, "lastTime", -1);
		Priority =  Utils.GetInt (templateJson, "priority", -1);
		NextPackage =  Utils.GetInt (templateJson, "nextPackage", -1);
		AnalysisJson (Utils.GetArray (templateJson, "package"));
	}

	//礼包内容
	public List<RookiePackageItem> Package
	{
		get;
		private set;
	}

	//商品ID
	public int GoodsID
	{
		get; 
		private set;
	}

	//时长
	public int LastTime
	{
		get;
		private set;
	}

	//优先级
	public int Priority
	{
		get;
		private set;
	}

	//子礼包ID
	public int NextPackage
	{
		get;
		private set;
	}

	//解析
	private void AnalysisJson(JsonArray obj)
	{
		Package = new List<RookiePackageItem> ();
		// Each element is cast to JsonObject, so a non-object entry throws. "prop" maps to Id and
		// "originPrice" maps to Price, each -1 when absent. Package is rebuilt on every call.
		foreach (object item in obj) {
			JsonObject tempJson = (JsonObject)item;
			RookiePackageItem rookiePackageTemplate = new RookiePackageItem();
			rookiePackageTemplate.Id = Utils.GetInt(tempJson, "prop", -1);
			rookiePackageTemplate.Num = Utils.GetInt(tempJson, "num", -1);
			rookiePackageTemplate.Price = Utils.GetInt(tempJson, "originPrice", -1);
			Package.Add(rookiePackageTemplate);
		}
	}
}
