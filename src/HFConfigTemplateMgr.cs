/*
 * Loads the "hfconfig" table into HFConfigTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class HFConfigTemplateMgr : TemplateMgr<HFConfigTemplateMgr, HFConfigTemplate>
{
    public HFConfigTemplateMgr()
    {
        this.Load("hfconfig");
    }
}
