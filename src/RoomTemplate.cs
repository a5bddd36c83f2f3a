/*
 * Parses one room row into seat, gun range, step, limit and mid-gun settings. Most ints default to
 * -1 and strings to empty. Name and Desc are localized.
 */
using UnityEngine;
using SimpleJson;

/// <summary>
/// Table: room
/// room表
/// </summary>
public class RoomTemplate : FrameWork.ITemplate {

	public RoomTemplate()
	{
	}
	#region ITemplate implementation
	public void Analysic (int id, JsonObject templateJson)
	{
		TemplateId = id;
		KindId = Utils.GetInt (templateJson, "kindID", -1);
		ChairCount = Utils.GetInt (templateJson, "chairCount" , -1);
		ElementId = Utils.GetInt (templateJson, "elementID", -1);
		Icon = Utils.GetString (templateJson, "icon", string.Empty);
		Name = Localization.Get (Utils.GetString (templateJson, "name", string.Empty));

		// The newer "maxGunTypeNew" takes precedence whenever it is non-zero. For example, 500
		// gives MaxGunValue 500. When it is absent (0), "maxGunType" is used, so 300 gives 300.
		// When both are absent, the value is -1. MaxGunValueNew316 keeps the raw newer value.
		MaxGunValueNew316 = Utils.GetInt (templateJson, "maxGunTypeNew", 0);
		if (MaxGunValueNew316 != 0)
		{
			MaxGunValue = MaxGunValueNew316;
		}
		else
		{
			MaxGunValue = Utils.GetInt (templateJson, "maxGunType", -1);
		}

		MinGunValue =  Utils.GetInt (templateJson, "minGunType", -1);
		DefaultGunValue = Utils.GetInt (templateJson, "defaultGunType", -1);
		ChangeStep = Utils.GetInt (templateJson, "changeGunRange", -1);
		
		// A second step size read from its own key, and independent of ChangeStep.
		ChangeStep1 = Utils.GetInt (templateJson, "changeGunRange1", -1);
		Desc = Localization.Get (Utils.GetString (templateJson, "desc", string.Empty));
		// The limit object is kept unparsed for callers to read.
		Limit = Utils.GetJson (templateJson, "limit");

		MidGunValue = Utils.GetInt(templateJson, "midGunType" , -1);
		// The key is read as an unsigned long, defaulting to 0 rather than -1.
		MidGunValueMoney = Utils.GetULong (templateJson, "midGunTypeMoney", 0);
    }
	#endregion

	public int ChangeStep
    {
        get;
        private set;
    }

	public int ChangeStep1
	{
		get;
		private set;
	}

	public int DefaultGunValue
	{
		get;
		private set;
	}
    public int MinGunValue
    {
        get;
        private set;
    }
    public int MaxGunValue
    {
        get;
        private set;
    }
    public string Name
    {
        get;
        private set;
    }
    public string Desc
    {
        get;
        private set;
    }
    public string AwardJson
    {
        get;
        private set;
    }
    public int TemplateId
    {
        get;
        private set;
    }

    public int KindId
    {
        get;
        private set;
    }

    public int ChairCount
    {
        get;
        private set;
    }

    public int ElementId
    {
        get;
        private set;
    }

    public string Icon
    {
        get;
        private set;
    }

	public JsonObject Limit{ get; private set; }

	//大于等于该值就视为专属炮台房间
	public int MidGunValue
	{
		get;
		private set;
	}

	//进入后就送多少钱
	public ulong MidGunValueMoney
	{
		get;
		private set;
	}

	public int MaxGunValueNew316
	{
		get;
		private set;
	}
}
