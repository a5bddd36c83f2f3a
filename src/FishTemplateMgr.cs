/*
 * Loads the "fishtemplate" table into FishTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class FishTemplateMgr : TemplateMgr<FishTemplateMgr, FishTemplate>
{
    public FishTemplateMgr()
    {
        this.Load("fishtemplate");
    }
}
