/*
 * Loads the "LotteryConfig" table into LotteryTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class LotteryTemplateMgr : TemplateMgr<LotteryTemplateMgr, LotteryTemplate>
{
    public LotteryTemplateMgr()
    {
        this.Load("LotteryConfig");
    }
}
