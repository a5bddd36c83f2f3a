/*
 * Loads the "monthCard" table into MonthCardTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class MonthCardTemplateMgr : TemplateMgr<MonthCardTemplateMgr, MonthCardTemplate>
{
    public MonthCardTemplateMgr()
    {
        this.Load("monthCard");
    }
}
