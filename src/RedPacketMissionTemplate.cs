/*
 * Defines one red-packet mission row, filled from JSON with -1 or empty defaults for missing
 * fields, plus a template manager that loads the RedPacketMission table when constructed.
 * timeTarget is read as minutes by the red-packet timer, which multiplies it by 60.
 */
using FrameWork;
using SimpleJson;

public class RedPacketMissionTemplate : FrameWork.ITemplate
{
    public int templateId;

    public int type;

    public string title;

    public int timeTarget;

    public string dec;

    public void Analysic(int id, JsonObject js)
    {
        templateId = id;
        timeTarget = Utils.GetInt(js, "timeTarget", -1);
        type = Utils.GetInt(js, "type", -1);
        dec = Utils.GetString(js, "dec", string.Empty);
        title = Utils.GetString(js, "title",string.Empty);

    }
}

public class RedPacketMissionTemplateMgr : TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>
{
    public RedPacketMissionTemplateMgr() {
        Load("RedPacketMission");
    }
}
