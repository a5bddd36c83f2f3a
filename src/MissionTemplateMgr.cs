/*
 * Loads the "mission" table into MissionTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class MissionTemplateMgr : TemplateMgr<MissionTemplateMgr, MissionTemplate>
{
    public MissionTemplateMgr()
    {
        this.Load("mission");
    }
}
