/*
 * Loads the "gun" table into GunTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GunTemplateMgr : TemplateMgr<GunTemplateMgr, GunTemplate>
{
    public GunTemplateMgr()
    {
        this.Load("gun");
    }
}
