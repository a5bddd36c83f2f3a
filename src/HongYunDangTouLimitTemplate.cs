/*
 * A record of the minimum power from "TriggerPowerMin", -1 if absent. HongYunDangTouMgr looks it
 * up by room id.
 */
using FrameWork;
using SimpleJson;

public class HongYunDangTouLimitTemplate : ITemplate
{
    public HongYunDangTouLimitTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.templateID = id;
        this.limitPowerMin = Utils.GetInt(js, "TriggerPowerMin", -1);
    }

    public int templateID;

    public int limitPowerMin;
}
