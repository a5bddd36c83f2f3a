/*
 * Manager whose constructor calls Load with rankAwardPool for AwardRankTemplate entries.
 */
using SimpleJson;

public class AwardRankTemplateMgr : FrameWork.TemplateMgr<AwardRankTemplateMgr, AwardRankTemplate>
{
	public AwardRankTemplateMgr()
	{
		Load("rankAwardPool");
	}
}
