/*
 * Defines one row of the "InteractiveItem" template table and the manager that loads that table in
 * its constructor. Analysic copies each field from JSON, using an empty string for missing text
 * and -1 for missing numbers.
 */
using SimpleJson;
using System.Text;
using FrameWork;

public class InteractiveItemTemplate : ITemplate
{
    public int templateId;
    public string desc;
    public string icon;
    public int vipLevel;
    public int effect;
    public int sound;

    public void Analysic(int id, SimpleJson.JsonObject js)
    {
        templateId = id;
        desc = Utils.GetString(js, "desc", "");
        icon = Utils.GetString(js, "icon", "");
        vipLevel = Utils.GetInt(js, "vipLevel", -1);
        effect = Utils.GetInt(js, "effect", -1);
        // sound is later cast to EN_MUSIC_TYPE when the item's arrival effect plays.
        sound = Utils.GetInt(js, "sound", -1);
    }
}

public class InteractiveItemTemplateMgr : TemplateMgr<InteractiveItemTemplateMgr, InteractiveItemTemplate>
{
    public InteractiveItemTemplateMgr()
    {
        Load("InteractiveItem");
    }
}
