/*
 * Holds one row: the localized name, the openTime string kept as text, and the shedNum count.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class BossTemplate:ITemplate
{
	
	public BossTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		TemplateId = id;
		Name = Localization.Get(Utils.GetString(js, "name"));
		// GetTime is a property, not a method, and it holds openTime unparsed.
		GetTime = Utils.GetString(js, "openTime");
        ShedNum = Utils.GetInt(js, "shedNum");
	}
	/// <summary>
	/// ID
	/// </summary>
	public int TemplateId { get; private set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 开放时间
    /// </summary>
    public string GetTime { get; private set; }
    /// <summary>
    /// 个数
    /// </summary>
    public int ShedNum { get; private set; }
}
