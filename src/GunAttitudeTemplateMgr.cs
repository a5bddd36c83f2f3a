/*
 * Loads the "GunAttitude" table into GunAttitudeTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GunAttitudeTemplateMgr : TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>
{
    public GunAttitudeTemplateMgr()
    {
        this.Load("GunAttitude");
    }
}
