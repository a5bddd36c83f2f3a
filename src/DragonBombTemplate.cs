/*
 * Holds one row keyed by the id in TemplateId. It stores the prop id from item, the full HP from
 * hp, an icon name, and the description from dragonDis.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class DragonBombTemplate : ITemplate
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int BombId { get; private set; }
    /// <summary>
    /// 龙鱼ID
    /// </summary>
    public int TemplateId { get; private set; }
    /// <summary>
    /// 完整的血量
    /// </summary>
    public int FullHp { get; private set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 龙鱼描述的文本
    /// </summary>
    public string DragonDes { get; private set; }
    public DragonBombTemplate()
    {
        
    }

    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId=templateId;
        // BombId comes from the item field, not from the row id, which goes to TemplateId.
        BombId=Utils.GetInt(templateJson,"item");
        FullHp=Utils.GetInt(templateJson,"hp");
        Icon=Utils.GetString(templateJson,"icon");
        DragonDes=Utils.GetString(templateJson,"dragonDis");
        
        
    }
}
