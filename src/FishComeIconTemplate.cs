/*
 * Holds one row: an icon stored as an int, the sprite height and width from the nested size
 * object, and a single award Item.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class FishComeIconTemplate : ITemplate
{
    /// <summary>
    /// ID
    /// </summary>
    public int TemplateId { get; private set; }

    /// <summary>
    /// 龙鱼来振动图片
    /// </summary>
    public int Icon { get; private set; }
    /// <summary>
    /// 宽
    /// </summary>
    public int SpWidth { get; private set; }
    /// <summary>
    /// 高
    /// </summary>
    public int SpHight { get; private set; }
    /// <summary>
    /// 奖励
    /// </summary>
    public Item Award { get; private set; }
    public FishComeIconTemplate()
    {
        
    }

    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId = templateId;
        // Icon is read with GetInt, so this template keeps a number here, not a sprite name.
        Icon = Utils.GetInt(templateJson, "icon");
        // The height is read from the key spelled hight, so the table must use that spelling for
        // this value to be read.
        SpHight = Utils.GetInt(Utils.GetJson(templateJson, "size"), "hight");
        SpWidth = Utils.GetInt(Utils.GetJson(templateJson, "size"), "width");
        Award = Item.CreateItemFromJson(Utils.GetJson(templateJson, "award"));
    }
}
