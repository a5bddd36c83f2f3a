/*
 * Holds one row: Analysic stores the id, the title string as read and the rule text after
 * localization.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class ActiveInfoTemplate:ITemplate
{
	
	public ActiveInfoTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		TemplateId = id;
        TitleName = Utils.GetString(js, "titleName");
        // Only Rule passes through Localization.Get, not TitleName. Rule also has a public setter,
        // so callers can replace it after parsing.
        Rule = Localization.Get(Utils.GetString(js, "rule"));
	}
	/// <summary>
	/// ID
	/// </summary>
	public int TemplateId { get; private set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string TitleName { get; private set; }
    /// <summary>
    /// 规则
    /// </summary>
    public string Rule { get; set; }
}
