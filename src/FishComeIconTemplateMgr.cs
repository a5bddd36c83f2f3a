/*
 * Manager whose constructor calls Load with fishcomeicon for FishComeIconTemplate entries.
 */
using SimpleJson;

public class FishComeIconTemplateMgr : FrameWork.TemplateMgr<FishComeIconTemplateMgr,FishComeIconTemplate>
{
    public FishComeIconTemplateMgr()
    {
        Load("fishcomeicon");
    }
}
