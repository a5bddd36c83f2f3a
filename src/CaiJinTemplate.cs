/*
 * Holds one row: a localized name, a rate float, the basicPool object kept as a raw JsonObject,
 * and an AwardRate map.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class CaiJinTemplate : ITemplate
{
	
	public CaiJinTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		ID = id;
		Name = Localization.Get(Utils.GetString(js, "name"));
		Rate = Utils.GetFloat(js, "rate");
		BasicPool = Utils.GetJson(js, "basicPool");
		AwardRate = new Dictionary<string, float>();
		var aj = Utils.GetJson(js, "awardRate");
		// Here each value is passed straight to TryParseFloat. Dictionary.Add throws if a key is
		// added twice.
		Utils.ForEach(aj, (k, v) => { AwardRate.Add(k,Utils.TryParseFloat(v)); });

	}
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }

	public string Name { get; private set; }

	public float Rate { get; private set; }

	public JsonObject BasicPool { get; private set; }
	public Dictionary<string, float> AwardRate { get; private set; }
}
