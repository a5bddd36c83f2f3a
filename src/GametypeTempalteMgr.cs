/*
 * Loads the "gameType" table into GametypeTempalte records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GametypeTempalteMgr : TemplateMgr<GametypeTempalteMgr, GametypeTempalte>
{
    public GametypeTempalteMgr()
    {
        this.Load("gameType");
    }
}
