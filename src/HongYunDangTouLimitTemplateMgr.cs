/*
 * Loads the "hongYunDangTouLimit" table into HongYunDangTouLimitTemplate records when the manager
 * is constructed.
 */
using FrameWork;
using SimpleJson;

public class HongYunDangTouLimitTemplateMgr : TemplateMgr<HongYunDangTouLimitTemplateMgr, HongYunDangTouLimitTemplate>
{
    public HongYunDangTouLimitTemplateMgr()
    {
        this.Load("hongYunDangTouLimit");
    }
}
