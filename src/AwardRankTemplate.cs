/*
 * Holds one row: a localized name, the selectRate and basicPool floats, and an AwardRate map built
 * from the awardRate object.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class AwardRankTemplate : ITemplate
{
	
	public AwardRankTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		ID = id;
		RankName = Localization.Get(Utils.GetString(js, "name"));
	    SelectRate = Utils.GetFloat(js, "selectRate");
	    BasicPool = Utils.GetFloat(js, "basicPool");
		AwardRate = new Dictionary<string, float>();
		var aj = Utils.GetJson(js, "awardRate");
		// Each key of awardRate is added with its value converted through ToString and
		// TryParseFloat. Dictionary.Add throws if the same key is added twice.
		Utils.ForEach(aj, (s, o) => { AwardRate.Add(s,Utils.TryParseFloat(o.ToString())); });

	}
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }

	public string RankName { get; private set; }

    public float SelectRate { get; private set; }

    public float BasicPool { get; private set; }

	public Dictionary<string, float> AwardRate { get; private set; }
}
