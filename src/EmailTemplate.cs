/*
 * Holds one row keyed by MailId. Analysic localizes desc and name through Localization.Get and
 * keeps icon as the raw sprite name.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class EmailTemplate : ITemplate
{
    
    public EmailTemplate()
    {
        
    }
    public void Analysic(int id, JsonObject js)
    {
        // The row id is stored as MailId, so the template id and the mail id are the same number.
        MailId=id;
        Desc = Localization.Get(Utils.GetString(js, "desc"));
        Name=Localization.Get(Utils.GetString(js, "name"));
        Icon = Utils.GetString(js, "icon");
    }
/// <summary>
/// 邮箱ID
/// </summary>
    public int MailId { get;private set; }
/// <summary>
/// 邮箱图标
/// </summary>
    public string Icon { get;private set; }
/// <summary>
/// 邮箱名字
/// </summary>
    public string Name { get;private set; }
/// <summary>
/// 邮箱的说明
/// </summary>
    public string Desc { get;private set; }
}
