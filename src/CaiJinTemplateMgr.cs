/*
 * Calls Load with rankAwardPool, the same table AwardRankTemplateMgr loads, into CaiJinTemplate
 * entries.
 */
using SimpleJson;

public class CaiJinTemplateMgr : FrameWork.TemplateMgr<CaiJinTemplateMgr, CaiJinTemplate>
{
	public CaiJinTemplateMgr()
	{
		Load("rankAwardPool");
	}
}
