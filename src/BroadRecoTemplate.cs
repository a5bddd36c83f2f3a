/*
 * Holds one row of four strings, none of them localized. BobaoWord comes from bobaoWords, GirlWord
 * from girlWords, Desc from levelDes and BgSprite from bgicon.
 */
using SimpleJson;
using UnityEngine;

public class BroadRecoTemplate : FrameWork.ITemplate
{
    
    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId = templateId;
        BobaoWord = Utils.GetString(templateJson, "bobaoWords");
        GirlWord = Utils.GetString(templateJson, "girlWords");
        Desc = Utils.GetString(templateJson, "levelDes");
        BgSprite = Utils.GetString(templateJson, "bgicon");
    }
    /// <summary>
    /// ID
    /// </summary>
    public int TemplateId{get;private set;}
    public string Desc { get;private set; }
    public string BgSprite { get; private set; }

    public string BobaoWord { get; private set; }

    /// <summary>
    /// 小姐姐的话
    /// </summary>
    public string GirlWord { get; private set; }
}
