/*
 * Holds one row: a description, the login-day count and level read from the nested mission object,
 * and a single award Item.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class FifteenRechargeTemplate : ITemplate
{
	
	public FifteenRechargeTemplate()
	{
	}
	/// <summary>
	/// ID
	/// </summary>
	public int TemplateId { get; private set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; private set; }

    /// <summary>
    /// 需要登陆天数
    /// </summary>
    public int LoginDay { get; private set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; private set; }
    /// <summary>
    /// 奖励类型
    /// </summary>
    public Item Award { get; private set; }

    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId = templateId;
        Desc = Utils.GetString(templateJson, "desc");
        // login and level both sit under mission, so each line fetches that nested object again
        // before reading its own key.
        LoginDay = Utils.GetInt(Utils.GetJson(templateJson, "mission"), "login");
        Level = Utils.GetInt(Utils.GetJson(templateJson, "mission"), "level");
        Award = Item.CreateItemFromJson(Utils.GetJson(templateJson, "award"));

    }
}
