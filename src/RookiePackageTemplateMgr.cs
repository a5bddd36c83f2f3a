/// <summary>
/// Constructing it loads "rookiePackage" as RookiePackageTemplate rows.
/// </summary>
public class RookiePackageTemplateMgr : FrameWork.TemplateMgr<RookiePackageTemplateMgr, RookiePackageTemplate>
{
    public RookiePackageTemplateMgr()
    {
        Load("rookiePackage");
    }
}
