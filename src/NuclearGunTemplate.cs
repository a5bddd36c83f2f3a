/*
 * Reads one nuclear gun level. The JSON key "exp" fills StrongStoneNum and "power" fills
 * PowerMultiply, with -1 as the default. Both setters are public, so the values can change after
 * loading.
 */
using UnityEngine;
using SimpleJson;

public class NuclearGunTemplate : FrameWork.ITemplate {

	public NuclearGunTemplate ()
	{
	}

	#region ITemplate implementation
	public void Analysic (int templateId, JsonObject templateJson)
	{
		this.TemplateId = templateId;
		StrongStoneNum = Utils.GetInt (templateJson, "exp", -1);
		PowerMultiply = Utils.GetInt (templateJson, "power", -1);
	}
	#endregion

	public int TemplateId {
		get;
		private set;
	}

	public int StrongStoneNum {
		get;
		set;
	}

	public int PowerMultiply {
		get;
		set;
	}
}
