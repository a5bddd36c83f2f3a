/*
 * Reads one gun record. The name and approach values are localized at parse time, and the other
 * strings are kept raw. The skill list and mission list stay JsonArray values and price stays a
 * JsonObject, left for callers to interpret.
 */
using FrameWork;
using SimpleJson;

public class GunTemplate : ITemplate
{
    public int ID { get; private set; }

    public int gunPrefId { get; private set; }

    public string icon { get; private set; }

    public string name { get; private set; }

    public int star { get; private set; }

    public int order { get; private set; }

    public int maxLevel { get; private set; }

    public int normalSkill { get; private set; }

    public JsonArray bornSkillid { get; private set; }

    public string gunPath { get; private set; }

    public string titleColor { get; private set; }

    public string approach { get; private set; }

    public JsonArray mission { get; private set; }

    public JsonObject price { get; private set; }

    public GunTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.ID = id;
        this.gunPrefId = Utils.GetInt(js, "gunPrefId", -1);
        this.icon = Utils.GetString(js, "icon", string.Empty);
        this.name = Localization.Get(Utils.GetString(js, "name", string.Empty));
        this.star = Utils.GetInt(js, "star", -1);
        this.order = Utils.GetInt(js, "order", -1);
        this.maxLevel = Utils.GetInt(js, "maxLevel", -1);
        this.normalSkill = Utils.GetInt(js, "normalSkill", -1);
        // bornSkillid is stored as the raw array, not converted into ids.
        this.bornSkillid = Utils.GetArray(js, "bornSkillid");
        this.gunPath = Utils.GetString(js, "gunPath", string.Empty);
        this.titleColor = Utils.GetString(js, "titleColor", string.Empty);
        // approach is a localization key resolved here, just like name.
        this.approach = Localization.Get(Utils.GetString(js, "approach", string.Empty));
        this.mission = Utils.GetArray(js, "mission");
        this.price = Utils.GetJson(js, "price");
    }
}
