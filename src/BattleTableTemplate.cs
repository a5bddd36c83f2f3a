/*
 * Holds one row with the min and max values, an icon name and a carry limit.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class BattleTableTemplate : ITemplate
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 最小炮
    /// </summary>
    public int MinPao { get; private set; }

    /// <summary>
    /// 最大炮
    /// </summary>
    public int MaxPao { get; private set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string TypeName { get; private set; }
    /// <summary>
    /// 炮数值限制
    /// </summary>
    public long CarryLimit { get; private set; }

    public BattleTableTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        
        ID=id;
        MinPao = Utils.GetInt(js, "min");
        MaxPao = Utils.GetInt(js, "max");
        // TypeName is filled from typeIcon, which matches its 图标 comment.
        TypeName = Utils.GetString(js, "typeIcon");
        // CarryLimit is read with GetLong, so it can hold values beyond the int range used for
        // MinPao and MaxPao.
        CarryLimit = Utils.GetLong(js, "carryLimit");
    }

   
}
